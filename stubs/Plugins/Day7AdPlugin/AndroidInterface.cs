// Stand-in for the SDK's Android bridge (Day7AdPlugin): the device's permissions as a set, which a
// request grants.
using System;
using System.Collections.Generic;

namespace Day7AdPlugin
{
    public enum PERMISSION { READ_PHONE_STATE }

    public static class AndroidInterface
    {
        /// <summary>Test hook: the permissions the device has granted.</summary>
        public static readonly List<PERMISSION> granted = new List<PERMISSION>();

        public static bool checkPermission(PERMISSION permission) => granted.Contains(permission);

        /// <summary>Whether every permission the game asks for is granted.</summary>
        public static bool checkPermission()
        {
            foreach (PERMISSION p in Enum.GetValues(typeof(PERMISSION)))
                if (!granted.Contains(p)) return false;
            return true;
        }

        public static void requestPermission(PERMISSION permission)
        {
            if (!granted.Contains(permission)) granted.Add(permission);
        }
    }
}
