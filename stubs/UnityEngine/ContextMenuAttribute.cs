// Stand-in for Unity's ContextMenu attribute: names an editor menu item; nothing reads it here.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Method)]
    public class ContextMenuAttribute : Attribute
    {
        public string menuItem;

        public ContextMenuAttribute(string itemName)
        {
            menuItem = itemName;
        }
    }
}
