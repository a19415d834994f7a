using System.Collections.Generic;

using Facebook.MiniJSON;

using UnityEngine;

public class FacebookUser
{
	private string _userID;
	private string _name;
	private string _firstName;
	private string _gender;
	private string _email;
	private Sprite _profilePicture;

	//Constructor
	public FacebookUser(string JsonResponse)
	{
		// A response that is not a JSON object leaves dict null, and the first TryGetValue throws.
		Dictionary<string, object>dict = Json.Deserialize(JsonResponse) as Dictionary<string, object>;
		object objectTemp=null;
		
		// Absent keys give null fields; a key present with a non-string value throws on the cast.
		if (!dict.TryGetValue ("id", out objectTemp))
			objectTemp = null;
		_userID = objectTemp == null ? null : (string)objectTemp;
		
		if (!dict.TryGetValue ("name", out objectTemp))
			objectTemp = null;
		_name = objectTemp == null ? null : (string)objectTemp;

		if (!dict.TryGetValue ("first_name", out objectTemp))
			objectTemp = null;
		_firstName = objectTemp == null ? null : (string)objectTemp;

		if (!dict.TryGetValue ("gender", out objectTemp))
			objectTemp = null;
		_gender = objectTemp == null ? null : (string)objectTemp;


		if (!dict.TryGetValue ("email", out objectTemp))
			objectTemp = null;
		
		_email = objectTemp == null ? null : (string)objectTemp;
	}

	//Property responsible for returing Id of the Facebook User
	public string Id
	{
		get
		{
			return _userID;
		}
	}

	//Property responsible for returing Name of the Facebook User
	public string Name
	{
		get
		{
			return _name;
		}
	}

	//Property responsible for returing First Name of the Facebook User
	public string FirstName
	{
		get
		{
			return _firstName;
		}
	}

	//Property responsible for returning Gender of the Facebook User
	public string Gender
	{
		get
		{
			return _gender;
		}
	}

	//Property responsible for returning Email of the Facebook User
	public string Email
	{
		get
		{
			return _email;
		}
	}

	//Property responsible for returning ProfilePicture of the Facebook User as a Sprite
	public Sprite ProfilePicture
	{
		get
		{
			return _profilePicture;
		}
	}

	//Method responsible for setting ProfilePicture
	public void SetPicture(Texture2D picture)
	{
		_profilePicture=Sprite.Create(picture,new Rect(0.0f,0.0f,picture.width,picture.height),new Vector2(0.5f,0.5f));
	}

	//Conversion method responsible of making a string from FacebookUser class
	public override string ToString()
	{
		// Id, name, gender and email are included; first name and picture are left out.
		return string.Format("[FacebookUser:UserID={0}\nName={1}\nGender={2}\nEmail={3}\n",_userID,_name,_gender,_email);
	}
}
