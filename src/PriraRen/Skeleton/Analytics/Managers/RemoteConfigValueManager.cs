using System.Collections.Generic;
using UnityEngine;

namespace PriraRen.Skeleton.Analytics.Managers
{
	public class RemoteConfigValueManager
	{
		public class RemoteConfigValue
		{
			/// <summary>
			/// Creates a remote config value entry used by the remote config manager to fetch values.
			/// </summary>
			/// <param name="a_name">The name of the remote config value must match the value in the cloud, case sensitive.</param>
			/// <param name="a_defaultValue">The default value is used when the cloud is not available and no previous fetch has occurred.</param>
			public RemoteConfigValue(string a_name, string a_defaultValue)
			{
				DefaultSet = false;
				m_name = a_name;
				m_defaultValue = a_defaultValue;
			}

			/// <summary>
			/// Returns true if a default value has been set.
			/// Otherwise will attempt to set a default value if the name is not already in use.
			/// Does not check the cloud until named is requested.
			/// </summary>
			public bool DefaultSet
			{
				get;
				protected set;
			}
			
			/// <summary>
			/// Gets the name of the Remote Config Value.
			/// Also used to attempt to set a default value.
			/// </summary>
			public string Name
			{
				// The first read registers the default with Firebase; a name already used by
				// another value is logged and left unregistered, so the read is retried on every
				// access.
				get
				{
					if (!DefaultSet)
					{
						if (s_setValues.ContainsKey(m_name))
						{
							Debug.LogError("The requested key value of " + m_name + " has aready been assigned to a different Remote Config Value");
						}
						else
						{
							s_setValues.Add(m_name, m_defaultValue);
							Dictionary<string, object> defaults = new Dictionary<string, object>
							{
								{ m_name, m_defaultValue }
							};
							// Defaults are passed one key at a time as each value is first read.
							Firebase.RemoteConfig.FirebaseRemoteConfig.SetDefaults(defaults);
							DefaultSet = true;
						}
					}

					return m_name;
				}
			}

			private readonly string m_name;
			private readonly string m_defaultValue;

			
			/// <summary>
			/// Shared by every value so that two entries with the same name are caught.
			/// </summary>
			private static readonly Dictionary<string, object> s_setValues = new Dictionary<string, object>();
		}

		/// <summary>
		/// Quickly defines a debug value for the remote config manager.
		/// This works exactly the same as RemoteConfigValue but without the need to add a default value.
		/// Used to make development easier and quicker during early development.
		/// Note that Debug values will be overwridden by a default, it should not be used in production code. 
		/// </summary>
		public class RemoteConfigValueDebug : RemoteConfigValue
		{
			public RemoteConfigValueDebug(string a_name, string a_defaultValue) : base(a_name, a_defaultValue)
			{
				DefaultSet = true;
			}
		}
	}
}
