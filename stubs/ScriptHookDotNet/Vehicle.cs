// Plain stand-in for the game and its .NET ScriptHook: a vehicle held in memory. Each call that
// changes it prints one line saying what changed.
using System;
using System.Collections.Generic;

namespace GTA
{
    public class Vehicle
    {
        string name;
        internal Dictionary<int, bool> extras = new Dictionary<int, bool>();
        Dictionary<string, object> metadata = new Dictionary<string, object>();
        ColorIndex color1 = ColorIndex.Black, color2 = ColorIndex.Black;
        ColorIndex specularColor1 = ColorIndex.Black, specularColor2 = ColorIndex.Black;
        bool freezePosition, exists = true, onAllWheels = true;
        Vector3 position;

        /// <summary>
        /// Host: a vehicle of the given model with the extras that the model has, all off.
        /// </summary>
        public Vehicle(string name, params int[] extraIds)
        {
            this.name = name;
            foreach (int id in extraIds) extras[id] = false;
        }

        public string Name { get { return name; } }
        public ColorIndex Color1 { get { return color1; } set { color1 = value; Changed("Color1 = " + value.Index); } }
        public ColorIndex Color2 { get { return color2; } set { color2 = value; Changed("Color2 = " + value.Index); } }
        public ColorIndex SpecularColor1 { get { return specularColor1; } set { specularColor1 = value; Changed("SpecularColor1 = " + value.Index); } }
        public ColorIndex SpecularColor2 { get { return specularColor2; } set { specularColor2 = value; Changed("SpecularColor2 = " + value.Index); } }
        public bool FreezePosition { get { return freezePosition; } set { freezePosition = value; Changed("frozen = " + value); } }
        public Vector3 Position { get { return position; } set { position = value; } }
        /// <summary>
        /// Host: true unless the host says a wheel is off the ground.
        /// </summary>
        public bool isOnAllWheels { get { return onAllWheels; } set { onAllWheels = value; } }

        public bool Exists() { return exists; }
        public void Delete() { exists = false; Changed("deleted"); }
        public void Wash() { Changed("washed"); }
        public void Repair() { Changed("repaired"); }
        public void NoLongerNeeded() { Changed("no longer needed"); }

        public void ApplyForce(Vector3 direction, Vector3 rotation)
        {
            Changed("force " + direction + " rotation " + rotation);
        }

        public void MakeProofTo(bool bullets, bool fire, bool explosions, bool collisions, bool melee)
        {
            Changed(string.Format("proof to bullets {0}, fire {1}, explosions {2}, collisions {3}, melee {4}", bullets, fire, explosions, collisions, melee));
        }

        public T GetMetadata<T>(string name)
        {
            object value;
            return metadata.TryGetValue(name, out value) ? (T)value : default(T);
        }

        public void SetMetadata<T>(string name, bool global, T value)
        {
            metadata[name] = value;
        }

        internal void Changed(string what)
        {
            Console.WriteLine(name + " " + what);
        }
    }
}
