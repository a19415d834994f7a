using Facebook.MiniJSON;

using UnityEngine;

public class FacebookFriendData
{
	private string _name;
	private string _id;
	private string _url;
	
	private Sprite _profilePicture;


	//Constructor
	public FacebookFriendData(string name,string id,string photoUrl)
	{
		_name=name;
		_id=id;
		_url=photoUrl;
	}

	//Returns Name of Facebook Friend
	public string Name
	{
		get
		{
			return _name;	
		}
	}

	//Returns ID of Facebook Friend
	public string Id
	{
		get
		{
			return _id;
		}
	}

	//Returns URL of Facebook Friend
	public string URL
	{
		get
		{
			return _url;
		}
	}

	//Returns ProfilePicture Sprite
	public Sprite ProfilePicture
	{
		get
		{
			return _profilePicture;
		}
	}

	//Sets ProfilePicture from a Texture2D
	public void SetPicture(Texture2D picture)
	{
		_profilePicture=Sprite.Create(picture,new Rect(0.0f,0.0f,picture.width,picture.height),new Vector2(0.5f,0.5f));
	}

	//Conversion to readable string
	public override string ToString()
	{
		return string.Format("FacebookFriend: Id = {0}\nName={1}\n",_id,_name);
	}
}
