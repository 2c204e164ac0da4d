// Does the ScriptHook's part for the stand-in in stubs/: loads every scripts/*.net.dll, creates each
// GTA.Script in it, and feeds the scripts frames, keys and clicks from a borderless full-screen window.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using GTA;

class ScriptHost : Form
{
    List<Script> scripts = new List<Script>();

    /// <summary>
    /// ScriptHost.exe [MODEL [EXTRA...]], SULTAN 1 2 3 by default.
    /// </summary>
    [STAThread]
    static void Main(string[] args)
    {
        Application.Run(new ScriptHost(args.Length > 0 ? args : new string[] { "SULTAN", "1", "2", "3" }));
    }

    ScriptHost(string[] args)
    {
        Game.Resolution = Screen.PrimaryScreen.Bounds.Size;
        FormBorderStyle = FormBorderStyle.None;
        StartPosition = FormStartPosition.Manual;
        Bounds = Screen.PrimaryScreen.Bounds;
        DoubleBuffered = true;
        KeyPreview = true;
        BackColor = System.Drawing.Color.DarkSlateGray;

        List<int> extras = new List<int>();
        for (int i = 1; i < args.Length; i++) extras.Add(int.Parse(args[i]));
        Game.LocalPlayer.Character.CurrentVehicle = new Vehicle(args[0], extras.ToArray());
        Game.LocalPlayer.Character.Weapons.FromType(Weapon.Handgun_Glock).Ammo = 120;
        Game.LocalPlayer.Character.Weapons.FromType(Weapon.Rifle_AK47).Ammo = 300;

        string folder = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "scripts");
        foreach (string file in Directory.GetFiles(folder, "*.net.dll"))
            foreach (Type type in Assembly.LoadFrom(file).GetTypes())
                if (type.IsSubclassOf(typeof(Script)) && !type.IsAbstract)
                    scripts.Add((Script)Activator.CreateInstance(type, true));

        Timer timer = new Timer();
        timer.Interval = 33;
        timer.Tick += delegate { Invalidate(); };
        timer.Start();
    }

    /// <summary>
    /// Like the ScriptHook, an exception in a script is reported and the host goes on.
    /// </summary>
    void ForEachScript(Action<Script> raise)
    {
        foreach (Script script in scripts)
        {
            try { raise(script); }
            catch (Exception ex) { Console.WriteLine(script.GetType().Name + ": " + ex.Message); }
        }
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        GTA.Graphics g = new GTA.Graphics(e.Graphics);
        ForEachScript(delegate(Script s) { s.RaisePerFrameDrawing(g); });
    }

    protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
    {
        Ped player = Game.LocalPlayer.Character;
        if (e.KeyCode == Keys.Escape) Close();
        if (e.KeyCode == Keys.F) player.CurrentVehicle = player.isInVehicle() ? null : Game.LocalPlayer.LastVehicle;
        ForEachScript(delegate(Script s) { s.RaiseKeyDown(e.KeyCode); });
    }

    protected override void OnKeyUp(System.Windows.Forms.KeyEventArgs e)
    {
        ForEachScript(delegate(Script s) { s.RaiseKeyUp(e.KeyCode); });
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
        RaiseMouse(e.Button, true);
    }

    protected override void OnMouseUp(MouseEventArgs e)
    {
        RaiseMouse(e.Button, false);
    }

    /// <summary>
    /// As in the game, the left and right mouse buttons arrive as the keys LButton and RButton.
    /// </summary>
    void RaiseMouse(MouseButtons button, bool down)
    {
        Keys key = button == MouseButtons.Left ? Keys.LButton : Keys.RButton;
        if (button == MouseButtons.Left || button == MouseButtons.Right)
            ForEachScript(delegate(Script s) { if (down) s.RaiseKeyDown(key); else s.RaiseKeyUp(key); });
    }
}
