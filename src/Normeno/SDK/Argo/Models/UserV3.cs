using System;
using System.Collections.Generic;
using UnityEngine;

namespace Normeno.SDK.Argo.Models
{
    /// <summary>
    /// The cloud user: identity, linked providers, devices, the server's time of the last save (Unix
    /// milliseconds) and the game's models, one per type, kept as JSON.
    /// </summary>
    [Serializable]
    public class UserV3
    {
        public string userId;
        public string username;
        public string[] providers;
        public Device[] devices;
        public double updatedAt;
        public List<UserData> data = new List<UserData>();

        public Device[] Devices { get { return this.devices; } }
        public DateTime UpdatedAt { get { return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(this.updatedAt); } }

        /// <summary>
        /// Replaces the model of the same type, if any.
        /// </summary>
        public void SetData(BaseModel a_model)
        {
            string temp_name = a_model.GetType().Name;
            this.data.RemoveAll(a_entry => a_entry.name == temp_name);
            this.data.Add(new UserData { name = temp_name, json = JsonUtility.ToJson(a_model) });
        }

        /// <summary>
        /// Null when the user holds no model of that type.
        /// </summary>
        public T GetData<T>() where T : BaseModel
        {
            UserData temp_entry = this.data == null ? null : this.data.Find(a_entry => a_entry.name == typeof(T).Name);
            return temp_entry == null ? null : JsonUtility.FromJson<T>(temp_entry.json);
        }
    }
}
