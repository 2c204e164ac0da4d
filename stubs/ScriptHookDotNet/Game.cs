// Plain stand-in for the game and its .NET ScriptHook: the game, the player and the world, held in
// memory. Each call that changes the world prints one line saying what changed.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace GTA
{
    /// <summary>
    /// In this stub Game.DisplayText only writes its text to the console after "display: ", where
    /// the game shows it on screen.
    /// </summary>
    public static class Game
    {
        static Size resolution = new Size(1280, 720);
        static Camera currentCamera = new Camera();
        static Player localPlayer = new Player();
        /// <summary>
        /// The screen size in pixels; the host sets it.
        /// </summary>
        public static Size Resolution { get { return resolution; } set { resolution = value; } }
        public static Camera CurrentCamera { get { return currentCamera; } }
        public static Player LocalPlayer { get { return localPlayer; } }

        public static void DisplayText(string text)
        {
            Console.WriteLine("display: " + text);
        }
    }

    public class Player
    {
        Ped character = new Ped();
        int wantedLevel;
        public Ped Character { get { return character; } }
        /// <summary>
        /// The last vehicle the character sat in, kept after getting out.
        /// </summary>
        public Vehicle LastVehicle { get { return character.lastVehicle; } }
        public int WantedLevel
        {
            get { return wantedLevel; }
            set { wantedLevel = value; Console.WriteLine("wanted level = " + value); }
        }
    }

    public class Ped
    {
        Vehicle currentVehicle;
        internal Vehicle lastVehicle;
        bool freezePosition;
        Vector3 position;
        PedTasks task = new PedTasks();
        PedWeapons weapons = new PedWeapons();

        /// <summary>
        /// Host: the vehicle the ped sits in, null on foot.
        /// </summary>
        public Vehicle CurrentVehicle
        {
            get { return currentVehicle; }
            set
            {
                currentVehicle = value;
                if (value != null) lastVehicle = value;
                Console.WriteLine(value == null ? "player on foot" : "player in " + value.Name);
            }
        }
        public bool isInVehicle() { return currentVehicle != null; }
        public bool isInVehicle(Vehicle vehicle) { return currentVehicle != null && currentVehicle == vehicle; }
        public bool FreezePosition
        {
            get { return freezePosition; }
            set { freezePosition = value; Console.WriteLine("player frozen = " + value); }
        }
        public Vector3 Position { get { return position; } set { position = value; } }
        public PedTasks Task { get { return task; } }
        public PedWeapons Weapons { get { return weapons; } }
    }

    public class PedTasks
    {
        /// <summary>
        /// StandStill and ClearAll only print in this stub: the ped is given no task and none is
        /// cleared, unlike the game, where these set and clear the ped's tasks.
        /// </summary>
        public void StandStill(int ms) { Console.WriteLine("player stands still for " + ms + " ms"); }
        public void ClearAll() { Console.WriteLine("player tasks cleared"); }
    }

    public class PedWeapons
    {
        internal Dictionary<Weapon, int> ammo = new Dictionary<Weapon, int>();
        public WeaponAmmo FromType(Weapon weapon) { return new WeaponAmmo(this, weapon); }
        public void RemoveAll()
        {
            ammo.Clear();
            Console.WriteLine("weapons removed");
        }
    }

    /// <summary>
    /// One weapon of a ped: reads and writes its ammo in the ped's weapon store.
    /// </summary>
    public class WeaponAmmo
    {
        PedWeapons owner;
        Weapon weapon;
        internal WeaponAmmo(PedWeapons owner, Weapon weapon) { this.owner = owner; this.weapon = weapon; }
        public int Ammo
        {
            get { int ammo; owner.ammo.TryGetValue(weapon, out ammo); return ammo; }
            set { owner.ammo[weapon] = value; Console.WriteLine(weapon + " ammo = " + value); }
        }
    }

    public static class World
    {
        static string[] models = { "ADMIRAL", "BANSHEE", "CAVALCADE", "PMP600" };
        static Random random = new Random();

        public static Vehicle CreateVehicle(Vector3 position)
        {
            return CreateVehicle(new Model(models[random.Next(models.Length)]), position);
        }

        public static Vehicle CreateVehicle(Model model, Vector3 position)
        {
            Vehicle vehicle = new Vehicle(model.Name);
            vehicle.Position = position;
            Console.WriteLine(model.Name + " created at " + position);
            return vehicle;
        }
    }

    public class Model
    {
        string name;
        public Model(string name) { this.name = name; }
        public string Name { get { return name; } }
    }

    public struct Vector3
    {
        public float X, Y, Z;
        static Random random = new Random();
        public Vector3(float x, float y, float z) { X = x; Y = y; Z = z; }

        /// <summary>
        /// A point the given distance away in a random direction on the ground.
        /// </summary>
        public Vector3 Around(float distance)
        {
            double angle = random.NextDouble() * 2 * Math.PI;
            return new Vector3(X + distance * (float)Math.Cos(angle), Y + distance * (float)Math.Sin(angle), Z);
        }

        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0}, {1}, {2})", X, Y, Z);
        }
    }

    public class ColorIndex
    {
        int index;
        public ColorIndex(int index) { this.index = index; }
        public int Index { get { return index; } }
        public static ColorIndex Black { get { return new ColorIndex(0); } }

        /// <summary>
        /// The stand-in's palette: a fixed colour computed from the index, 0 black.
        /// </summary>
        public Color ToColor()
        {
            return Color.FromArgb(index * 71 % 256, index * 37 % 256, index * 113 % 256);
        }
    }

    public enum Weapon
    {
        Handgun_DesertEagle, Handgun_Glock, Melee_BaseballBat, Melee_Knife, Melee_PoolCue, Rifle_AK47, Rifle_M4,
        Shotgun_Basic, Shotgun_Baretta, SMG_MP5, SMG_Uzi, SniperRifle_Basic, SniperRifle_M40A1, Thrown_Grenade, Thrown_Molotov
    }

    public class Light
    {
        Color color = Color.White;
        float intensity;
        Vector3 position;
        bool enabled;
        public Color Color { get { return color; } set { color = value; Console.WriteLine("light color = " + value.Name); } }
        public float Intensity { get { return intensity; } set { intensity = value; } }
        public Vector3 Position { get { return position; } set { position = value; } }
        public bool Enabled { get { return enabled; } set { enabled = value; Console.WriteLine("light enabled = " + value); } }
        public void Disable() { Enabled = false; }
    }

    public class Camera
    {
        Vector3 position, rotation;
        float fov = 45f;
        public Vector3 Position { get { return position; } set { position = value; Console.WriteLine("camera position = " + value); } }
        public Vector3 Rotation { get { return rotation; } set { rotation = value; Console.WriteLine("camera rotation = " + value); } }
        public float FOV { get { return fov; } set { fov = value; Console.WriteLine("camera FOV = " + value); } }
        /// <summary>
        /// LookAt, Activate and Deactivate only print in this stub and neither turn the camera nor
        /// switch the rendered view, as the game's camera does.
        /// </summary>
        public void LookAt(Vector3 target) { Console.WriteLine("camera looks at " + target); }
        public void Activate() { Console.WriteLine("camera activated"); }
        public void Deactivate() { Console.WriteLine("camera deactivated"); }
    }
}
