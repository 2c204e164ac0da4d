// Plain stand-in for the game and its .NET ScriptHook: the two natives that the script calls.
using System;

namespace GTA.Native
{
    public static class Function
    {
        public static void Call(string name, params object[] args)
        {
            Call<object>(name, args);
        }

        /// <summary>
        /// TURN_OFF_VEHICLE_EXTRA (vehicle, id, off) switches an extra that the vehicle has and leaves
        /// one it lacks off; IS_VEHICLE_EXTRA_TURNED_ON (vehicle, id) reads it. Any other native throws.
        /// </summary>
        public static T Call<T>(string name, params object[] args)
        {
            if (name != "TURN_OFF_VEHICLE_EXTRA" && name != "IS_VEHICLE_EXTRA_TURNED_ON")
                throw new NotSupportedException("native " + name + " is not in the stand-in");
            Vehicle vehicle = (Vehicle)args[0];
            int id = (int)args[1];
            bool on;
            vehicle.extras.TryGetValue(id, out on);
            if (name == "IS_VEHICLE_EXTRA_TURNED_ON")
                return (T)(object)on;
            if (vehicle.extras.ContainsKey(id))
            {
                vehicle.extras[id] = !(bool)args[2];
                vehicle.Changed("extra " + id + (vehicle.extras[id] ? " on" : " off"));
            }
            return default(T);
        }
    }
}
