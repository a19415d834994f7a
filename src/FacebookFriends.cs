/*
 * Builds a list of FacebookFriendData from a JSON response when constructed. The top-level
 * object's "friends" map holds a "data" array, and each element's "id", "name" and
 * "picture"→"data"→"url" become one entry, kept in array order in FriendList. If the parsed JSON,
 * "friends" or "data" has the wrong type, the list stays empty.
 */
using System.Collections;
using System.Collections.Generic;

using Facebook.MiniJSON;

using UnityEngine;

public class FacebookFriends
{
	private List<FacebookFriendData> _friendList=new List<FacebookFriendData>();

	//Constructor
	public FacebookFriends(string JsonResponse)
	{
		Dictionary<string, object>dict = Json.Deserialize(JsonResponse) as Dictionary<string, object>;

		if(dict!=null)
		{
			Dictionary<string, object>friendDict=dict["friends"] as Dictionary<string, object>;

			if(friendDict!=null)
			{
				List<object>friendList=friendDict["data"] as List<object>;

				if(friendList!=null)
				{
					List<Dictionary<string, object>>temp=new List<Dictionary<string, object>>();

					foreach(object o in friendList)
					{
						temp.Add(o as Dictionary<string, object>);
					}

					foreach(Dictionary<string, object>o in temp)
					{
						string id=string.Empty;
						string name=string.Empty;

						object objectTemp=null;

						// A missing "id" or "name" key leaves that field null, not empty.
						if (!o.TryGetValue ("id", out objectTemp))
							objectTemp = null;
						id = objectTemp == null ? null : (string)objectTemp;

						if (!o.TryGetValue ("name", out objectTemp))
							objectTemp = null;
						name = objectTemp == null ? null : (string)objectTemp;
						
						if (!o.TryGetValue ("picture", out objectTemp))
							objectTemp = null;
						
						Dictionary<string,object>picture=objectTemp==null?null:objectTemp as Dictionary<string, object>;
						
						IDictionary data = picture ["data"] as IDictionary;
						
						// Only the URL string is kept; the entry's sprite is set separately
						// through SetPicture.
						string url=data["url"]as string;

						_friendList.Add(new FacebookFriendData(name,id,url));
					}
				}
			}
		}
	}

	//Returns list of FacebookFriendData that is collected from JsonResponse which is provided by Facbook.
	public List<FacebookFriendData> FriendList
	{
		get
		{
			// Returns the internal list itself, so changes made by callers alter this object's
			// data.
			return _friendList;
		}
	}
}
