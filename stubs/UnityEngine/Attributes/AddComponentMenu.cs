// Stand-in for Unity's UnityEngine.AddComponentMenu: an editor menu entry; no effect here.
using System;

namespace UnityEngine
{
    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }
}
