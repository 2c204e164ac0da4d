/*
 * Creates a vehicle tuning menu inside the game. The menu is toggled with a configurable key while
 * the player is in a vehicle. The constructor builds the tabs and wires each control to a handler
 * that edits the player's current vehicle through the pv property. Per-vehicle state such as neon
 * lights, flashing and hydraulics is kept in vehicle metadata. A per-frame pass animates the neons
 * of every vehicle in neonedVehicles. Opening the menu freezes the player, locks a scripted camera
 * on them and stashes their weapons; closing it reverses these steps.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

using GTA;
using GTA.Native;

using _wellaNex.GUI;
namespace _wellaNex
{
    /// <summary>
    /// Picks the side of the vehicle that PerformHydraulics lifts; All applies the force at the
    /// vehicle's centre.
    /// </summary>
    internal enum HydraulicsLoc
    {
        All,
        Front,
        Right,
        Back,
        Left
    }
    class TuningMod : Script
    {
        GUIHandler gui = new GUIHandler();
        GButton nameButton;
        GButton flashyToggle;
        GButton neonsActive;
        GButton hydraulicsToggle;
        List<GButton> bodyParts = new List<GButton>();
        List<GButton> proofs = new List<GButton>();
        List<ColorPicker> colorPickers = new List<ColorPicker>(); 
        Keys activationKey = Keys.F12;
        /// <summary>
        /// Ammo saved for each weapon while the menu is open, restored and then set to null when it
        /// closes.
        /// </summary>
        Dictionary<Weapon, int> normalWeapons = new Dictionary<Weapon, int>();
        /// <summary>
        /// Screen size read once in the constructor; the static scaling helpers multiply GUI
        /// fractions by it.
        /// </summary>
        public static Size Resolution;
        /// <summary>
        /// Vehicles whose neon lights are switched on; UpdateFlashyNeons walks this list each
        /// frame.
        /// </summary>
        List<Vehicle> neonedVehicles = new List<Vehicle>();

        /// <summary>
        /// Scripted camera that holds the view on the player while the menu is open and the camera
        /// is locked.
        /// </summary>
        Camera cam = new Camera();

        public TuningMod()
        {
            try
            {
                Resolution = Game.Resolution;
                StreamReader file = null;
                try
                {
                    // The first line of the file is parsed case-insensitively as a key name; a
                    // missing file or an unknown name leaves the F12 default.
                    file = new StreamReader(@"scripts\TuningModKey.txt");
                    activationKey = (Keys)Enum.Parse(typeof(Keys), file.ReadLine(), true);
                }
                catch { }
                finally
                {
                    if (file != null)
                        file.Close();
                }

                this.KeyDown += new GTA.KeyEventHandler(TuningMod_KeyDown);
                this.KeyUp += new GTA.KeyEventHandler(TuningMod_KeyUp);
                this.PerFrameDrawing += new GraphicsEventHandler(gui_PerFrameDrawing);
                this.PerFrameDrawing += new GraphicsEventHandler(TuningMod_PerFrameDrawing);

                GTabControl tabControl = new GTabControl("tabControl1");

                GTabPage previewTab = new GTabPage();
                previewTab.Text = "Preview";

                // The local shadows the field while it is set up and is then copied into the
                // field, which KeyDown later fills with the vehicle name.
                GButton nameButton = new GButton("previewButton");
                nameButton.Text = "";
                nameButton.Width = 0.3f;
                previewTab.Controls.Add(nameButton);
                this.nameButton = nameButton;

                GButton button1 = new GButton("button1");
                button1.Text = "Spawn a car";
                button1.Width = 0.3f;
                button1.Top = nameButton.Bounds.Bottom + 0.05f;
                button1.Click += new EventHandler(button1_Click);
                previewTab.Controls.Add(button1);

                GButton button2 = new GButton("button2");
                button2.Text = "Spawn a black Sentinel";
                button2.Width = 0.3f;
                button2.Top = button1.Bounds.Bottom + 0.05f;
                button2.Click += new EventHandler(button2_Click);
                previewTab.Controls.Add(button2);

                tabControl.Pages.Add(previewTab);

                GTabPage bodyTab = new GTabPage();
                bodyTab.Text = "Body parts";


                float bodyPartHeight = 0f;
                // Stacks buttons for vehicle extras 1 to 8 one below another. Each button's Tag
                // holds its extra number for body_Click and for the availability probe done when
                // the menu opens.
                for (int i = 1; i <= 8; i++)
                {
                    GButton temp = new GButton("body" + i);
                    temp.Tag = i;
                    temp.Width = 0.3f;
                    temp.Text = "Body part " + i;
                    temp.Top = bodyPartHeight;
                    temp.CheckOnClick = true;
                    bodyPartHeight += temp.Height;
                    temp.Click += new EventHandler(body_Click);
                    bodyTab.Controls.Add(temp);
                    bodyParts.Add(temp);
                }
                tabControl.Pages.Add(bodyTab);
                
                GTabPage colorTab = new GTabPage();
                colorTab.Text = "Base color";

                ColorPicker picker = new ColorPicker("colorPicker1");
                picker.ColorChange += new ChangeColorDelegate(c1_ColorChange);

                colorTab.Controls.Add(picker);
                tabControl.Pages.Add(colorTab);

                GTabPage colorTab2 = new GTabPage();
                colorTab2.Text = "Secondary color";

                ColorPicker picker2 = new ColorPicker("colorPicker2");
                picker2.ColorChange += new ChangeColorDelegate(c2_ColorChange);

                colorTab2.Controls.Add(picker2);
                tabControl.Pages.Add(colorTab2);
                
                GTabPage colorSpecularTab = new GTabPage();
                colorSpecularTab.Text = "Specular color";

                ColorPicker pickerSpecular1 = new ColorPicker("colorPicker3");
                pickerSpecular1.ColorChange += new ChangeColorDelegate(c3_ColorChange);

                colorSpecularTab.Controls.Add(pickerSpecular1);
                tabControl.Pages.Add(colorSpecularTab);

                GTabPage colorSpecular2Tab = new GTabPage();
                colorSpecular2Tab.Text = "Detail color";

                ColorPicker pickerSpecular2 = new ColorPicker("colorPicker4");
                pickerSpecular2.ColorChange += new ChangeColorDelegate(c4_ColorChange);

                colorSpecular2Tab.Controls.Add(pickerSpecular2);
                tabControl.Pages.Add(colorSpecular2Tab);

                flashyToggle = new GButton("flashyToggle");
                flashyToggle.CheckOnClick = true;
                flashyToggle.Width = 0.3f;
                flashyToggle.Click += new EventHandler(flashyToggle_Click);
                flashyToggle.Text = "Flashing";
                
                neonsActive = new GButton("neonsActive");
                neonsActive.Text = "Enable neons";
                neonsActive.CheckOnClick = true;
                neonsActive.Click += new EventHandler(neonsActive_Click);

                GTabPage neonColorTab = new GTabPage();
                ColorPicker neonPicker1 = new ColorPicker("neonColorPicker1");
                neonColorTab.Text = "Neons 1";

                neonPicker1.ColorChange += new ChangeColorDelegate(neon1picker_ColorChange);

                // The flashing toggle sits 0.05 screen widths to the right of the neon colour
                // picker, and the neon enable button sits below it.
                flashyToggle.Left = neonPicker1.Bounds.Width + 0.05f;
                flashyToggle.Top = 0.05f;
                neonsActive.Top = flashyToggle.Bounds.Bottom + 0.05f;
                neonsActive.Width = 0.3f;
                neonsActive.Left = flashyToggle.Left;
                neonColorTab.Controls.Add(neonPicker1);
                neonColorTab.Controls.Add(flashyToggle);
                neonColorTab.Controls.Add(neonsActive);

                tabControl.Pages.Add(neonColorTab);

                GTabPage neonColorTab2 = new GTabPage();
                neonColorTab2.Text = "Neons 2";
                ColorPicker neonPicker2 = new ColorPicker("neonColorPicker2");

                neonPicker2.ColorChange += new ChangeColorDelegate(neon2picker_ColorChange);

                neonColorTab2.Controls.Add(neonPicker2);
                // The same two button instances also go on the second neon tab, so their checked
                // state is shared by both pages; this works because names are only checked for
                // uniqueness within each page's own collection.
                neonColorTab2.Controls.Add(flashyToggle);
                neonColorTab2.Controls.Add(neonsActive);
                tabControl.Pages.Add(neonColorTab2);

                GTabPage hydraulicsTab = new GTabPage();
                hydraulicsTab.Text = "Hydraulics";
                hydraulicsToggle = new GButton("hydraulicsToggle");
                hydraulicsToggle.Top = 0.05f;
                hydraulicsToggle.Left = 0.05f;
                hydraulicsToggle.Text = "Toggle hydraulics";
                hydraulicsToggle.CheckOnClick = true;

                hydraulicsToggle.Click += new EventHandler(hydraulicsToggle_Click);

                hydraulicsTab.Controls.Add(hydraulicsToggle);
                tabControl.Pages.Add(hydraulicsTab);

                GTabPage proofsTab = new GTabPage();
                proofsTab.Text = "Proofs";

                GButton proof = new GButton("bulletProof");
                proof.Top = 0.05f;
                proof.Left = 0.05f;
                proof.Text = "Bullet proof";
                proof.CheckOnClick = true;
                proof.Click += new EventHandler(proof_Click);
                proofs.Add(proof);
                proofsTab.Controls.Add(proof);

                proof = new GButton("fireProof");
                proof.Top = 0.08f;
                proof.Left = 0.05f;
                proof.Text = "Fire proof";
                proof.CheckOnClick = true;
                proof.Click += new EventHandler(proof_Click);
                proofs.Add(proof);
                proofsTab.Controls.Add(proof);

                proof = new GButton("exploProof");
                proof.Top = 0.11f;
                proof.Left = 0.05f;
                proof.Text = "Explosions proof";
                proof.CheckOnClick = true;
                proof.Click += new EventHandler(proof_Click);
                proofs.Add(proof);
                proofsTab.Controls.Add(proof);

                tabControl.Pages.Add(proofsTab);

                gui.Controls.Add(tabControl);

                // These pickers are switched on and off together by AllowCameraMovement.
                colorPickers.AddRange(new ColorPicker[] { picker, picker2, pickerSpecular1, pickerSpecular2, neonPicker1, neonPicker2 });
            }
            catch (Exception ex)
            {
                // Any setup failure is shown on screen, and the menu may be left partly built.
                Game.DisplayText(ex.Message);
            }
        }
        /// <summary>
        /// Passes the bullet, fire and explosion buttons' states in list order, followed by two
        /// fixed false flags.
        /// </summary>
        void proof_Click(object sender, EventArgs e)
        {
            pv.MakeProofTo(proofs[0].Checked, proofs[1].Checked, proofs[2].Checked, false, false);
        }
        /// <summary>
        /// Pushes the vehicle upward with force (0.1, 0.1, 1.5), applied at an offset chosen by
        /// loc. For example, Back uses offset (0, -0.7, 0) and Right uses (0.35, 0, 0). Nothing
        /// happens unless all wheels touch the ground, so repeated presses cannot keep lifting a
        /// vehicle that is already airborne.
        /// </summary>
        private void PerformHydraulics(HydraulicsLoc loc)
        {
            Vehicle veh = Player.LastVehicle;
            if (veh != null && veh.Exists() && veh.isOnAllWheels)
            {
                float x = 0f;
                float y = 0f;
                float hyd = 0.7f;
                if (loc == HydraulicsLoc.Back)
                {
                    y = -hyd;
                }
                else if (loc == HydraulicsLoc.Front)
                {
                    y = hyd;
                }
                else if (loc == HydraulicsLoc.Right)
                {
                    x = hyd / 2;
                }
                else if (loc == HydraulicsLoc.Left)
                {
                    x = -hyd / 2;
                }
                veh.ApplyForce(new Vector3(0.1f, 0.1f, 1.5f), new Vector3(x, y, 0f));
            }
        }

        /// <summary>
        /// Stores the flag that KeyDown checks before handling the numpad hydraulics keys, and
        /// gives one bounce as feedback when the flag is switched on.
        /// </summary>
        void hydraulicsToggle_Click(object sender, EventArgs e)
        {
            pv.SetMetadata<bool>("hydraulics_enabled", true, hydraulicsToggle.Checked);
            if (hydraulicsToggle.Checked)
                PerformHydraulics(HydraulicsLoc.All);
        }
        /// <summary>
        /// Releasing the right mouse button while the menu is open locks the camera again; KeyDown
        /// unlocks it when the button is pressed.
        /// </summary>
        void TuningMod_KeyUp(object sender, GTA.KeyEventArgs e)
        {
            if (e.Key == Keys.RButton && this.AllowCameraMovement && this.DrawGui)
            {
                AllowCameraMovement = false;
            }
        }

        /// <summary>
        /// On the first enable, two new lights are stored in the vehicle's metadata. Later enables
        /// only switch those existing lights back on. Membership in neonedVehicles is what makes
        /// UpdateFlashyNeons position and animate them.
        /// </summary>
        void SetVehNeons(Vehicle veh, bool set)
        {
            if (set)
            {
                Light neon1 = veh.GetMetadata<Light>("neon1_light");
                Light neon2 = veh.GetMetadata<Light>("neon2_light");
                if (neon1 == null && neon2 == null)
                {
                    veh.SetMetadata<Light>("neon1_light", true, new Light() { Enabled = true });
                    veh.SetMetadata<Light>("neon2_light", true, new Light() { Enabled = true });
                }
                else
                {
                    veh.GetMetadata<Light>("neon1_light").Enabled = true;
                    veh.GetMetadata<Light>("neon2_light").Enabled = true;
                }
                neonedVehicles.Add(veh);
            }
            else
            {
                veh.GetMetadata<Light>("neon1_light").Enabled = false;
                veh.GetMetadata<Light>("neon2_light").Enabled = false;
                neonedVehicles.Remove(veh);
            }
        }
        void neonsActive_Click(object sender, EventArgs e)
        {
            if (neonsActive.Checked)
            {
                SetVehNeons(pv, true);
            }
            else
            {
                SetVehNeons(pv, false);
            }

        }

        /// <summary>
        /// With give false, records the ammo of each listed weapon that has some and then strips
        /// every weapon. With give true, restores the recorded ammo. The false call must come
        /// first, because the true call uses the saved dictionary and then clears it to null.
        /// </summary>
        private void GivePlayerWeapons(bool give)
        {
            Weapon[] weapons = new Weapon[] { Weapon.Handgun_DesertEagle, Weapon.Handgun_Glock, Weapon.Melee_BaseballBat, Weapon.Melee_Knife, Weapon.Melee_PoolCue, Weapon.Rifle_AK47, Weapon.Rifle_M4, Weapon.Shotgun_Basic, Weapon.Shotgun_Baretta, Weapon.SMG_MP5, Weapon.SMG_Uzi, Weapon.SniperRifle_Basic, Weapon.SniperRifle_M40A1, Weapon.Thrown_Grenade, Weapon.Thrown_Molotov };
            if (!give)
            {
                normalWeapons = new Dictionary<Weapon, int>();
                foreach (Weapon i in weapons)
                {
                    int ammo = Player.Character.Weapons.FromType(i).Ammo;
                    if (ammo > 0) normalWeapons.Add(i, ammo);
                }

                this.Player.Character.Weapons.RemoveAll();
            }
            else
            {
                foreach (KeyValuePair<Weapon, int> i in normalWeapons)
                {
                    int ammo = i.Value;
                    if (ammo > 0)
                        Player.Character.Weapons.FromType(i.Key).Ammo = ammo;
                }
                normalWeapons = null;
            }
        }
        /// <summary>
        /// The colour applies only once the neon lights exist, which means neons have been enabled
        /// on this vehicle at least once.
        /// </summary>
        void neon2picker_ColorChange(object sender, ChangeColorEventArgs e)
        {
            if (pv.GetMetadata<Light>("neon2_light") != null)
            {
                pv.GetMetadata<Light>("neon2_light").Color = e.NewColor.ToColor();
            }
        }

        void flashyToggle_Click(object sender, EventArgs e)
        {
            pv.SetMetadata<bool>("neon_flashy", true, flashyToggle.Checked);
        }

        void neon1picker_ColorChange(object sender, ChangeColorEventArgs e)
        {
            if (pv.GetMetadata<Light>("neon1_light") != null)
            {
                pv.GetMetadata<Light>("neon1_light").Color = e.NewColor.ToColor();
            }
        }
        /// <summary>
        /// Every handler that edits the vehicle goes through this property, so each of them throws
        /// if the player is not sitting in their last vehicle.
        /// </summary>
        private Vehicle pv
        {
            get
            {
                Vehicle pv = Player.LastVehicle;
                if (pv == null || !this.Player.Character.isInVehicle(pv))
                    throw new Exception("Player not in vehicle!");
                return pv;
            }
        }

        void c4_ColorChange(object sender, ChangeColorEventArgs e)
        {
            pv.SpecularColor2 = e.NewColor;
        }

        void c3_ColorChange(object sender, ChangeColorEventArgs e)
        {
            pv.SpecularColor1 = e.NewColor;
        }

        void c2_ColorChange(object sender, ChangeColorEventArgs e)
        {
            pv.Color2 = e.NewColor;
        }
        void c1_ColorChange(object sender, ChangeColorEventArgs e)
        {
            pv.Color1 = e.NewColor;
        }
        /// <summary>
        /// Converts a screen fraction to pixels, for example 0.3 on a 1280-wide screen gives 384.
        /// </summary>
        public static float GetXScaling(float oldScale)
        {
            return Resolution.Width * oldScale;
        }
        public static float GetYScaling(float oldScale)
        {
            return Resolution.Height * oldScale;
        }

        /// <summary>
        /// Scales X and Width by the screen width and Y and Height by the screen height.
        /// </summary>
        public static RectangleF GetScaling(RectangleF oldStyle)
        {
            return new RectangleF(oldStyle.X * TuningMod.Resolution.Width, oldStyle.Y * TuningMod.Resolution.Height, oldStyle.Width * TuningMod.Resolution.Width, oldStyle.Height * TuningMod.Resolution.Height);
        }

        /// <summary>
        /// The button's Checked value has already been flipped by PerformClick, so the extra is set
        /// to match the new state.
        /// </summary>
        void body_Click(object sender, EventArgs e)
        {
            GButton button = sender as GButton;
            SetVehicleExtra(pv, button.GetTag<int>(), button.Checked);
        }

        private void SetVehicleExtra(Vehicle veh, int extraId, bool enable)
        {
            // The native takes a turn-off flag, so enable is negated.
            Function.Call("TURN_OFF_VEHICLE_EXTRA", veh, extraId, !enable);
        }

        void c_ColorChange(object sender, ChangeColorEventArgs e)
        {
            Player.LastVehicle.Color1 = e.NewColor;
        }

        void button2_Click(object sender, EventArgs e)
        {
            // Spawns the car at a point within 3 units of the player, paints both colours black,
            // and then hands it back to the game so the world can clean it up like any other
            // vehicle.
            Vehicle sentinel = World.CreateVehicle(new Model("SENTINEL"), Player.Character.Position.Around(3));
            sentinel.Color1 = ColorIndex.Black;
            sentinel.Color2 = ColorIndex.Black;
            sentinel.Wash();
            sentinel.NoLongerNeeded();
        }

        void button1_Click(object sender, EventArgs e)
        {
            World.CreateVehicle(Player.Character.Position.Around(3)).NoLongerNeeded();
        }


        void gui_PerFrameDrawing(object sender, GraphicsEventArgs e)
        {
            if (DrawGui)
                gui.Draw(e.Graphics);
        }
        bool allowCameraMovement;
        /// <summary>
        /// Setting this to false copies the current game camera's position, rotation and field of
        /// view into the scripted camera, aims it at the player, activates it and enables the
        /// colour pickers. Setting it to true deactivates the scripted camera and disables the
        /// pickers.
        /// </summary>
        bool AllowCameraMovement
        {
            get
            {
                return allowCameraMovement;
            }
            set
            {
                allowCameraMovement = value;
                if (!allowCameraMovement)
                {
                    cam.Position = Game.CurrentCamera.Position;
                    cam.Rotation = Game.CurrentCamera.Rotation;
                    cam.FOV = Game.CurrentCamera.FOV;
                    cam.LookAt(Player.Character.Position);
                    cam.Activate();
                    foreach (ColorPicker i in colorPickers) i.Enabled = true;
                }
                else
                {
                    cam.Deactivate();
                    foreach (ColorPicker i in colorPickers) i.Enabled = false;
                }
            }
        }
        bool drawGui;
        /// <summary>
        /// Opening the menu freezes the vehicle and the player if they are in a vehicle, and
        /// otherwise orders the player to stand still with no time limit (-1). It then locks the
        /// camera. Closing the menu undoes each of these steps and frees the camera.
        /// </summary>
        bool DrawGui
        {
            get
            {
                return drawGui;
            }
            set
            {
                drawGui = value;
                if (drawGui)
                {
                    if (this.Player.Character.isInVehicle())
                    {
                        this.Player.LastVehicle.FreezePosition = true;
                        this.Player.Character.FreezePosition = true;
                    }
                    else
                    {
                        this.Player.Character.Task.StandStill(-1);
                    }
                    AllowCameraMovement = false;
                }
                else
                {
                    this.Player.Character.FreezePosition = false;
                    if (this.Player.Character.isInVehicle())
                    {
                        this.Player.LastVehicle.FreezePosition = false;
                    }
                    else
                    {
                        this.Player.Character.Task.ClearAll();
                    }
                    AllowCameraMovement = true;
                }
            }
        }

        /// <summary>
        /// Called once per frame. A flashing vehicle's opacity moves 0.07 per frame between 0 and
        /// 1, and its direction flips at either end. For example, 0.98 rising becomes 1.05, and the
        /// next frame, being at or above 1, turns it back down to 0.98. The two lights cross-fade
        /// at 60 times opacity and 60 times (1 - opacity), and both follow the vehicle's position.
        /// Without flashing, only the first light is moved and held at 60.
        /// </summary>
        void UpdateFlashyNeons()
        {
            // Vehicles that no longer exist are gathered here and removed after the loop, because
            // changing neonedVehicles while the foreach walks it would throw.
            List<Vehicle> removeList = new List<Vehicle>();
            float opacity_change = 0.07f;
            foreach (Vehicle veh in neonedVehicles)
            {
                if (veh != null && veh.Exists())
                {
                    if (veh.GetMetadata<bool>("neon_flashy"))
                    {
                        float opacity = veh.GetMetadata<float>("neon_flashy_opacity");
                        bool inc = veh.GetMetadata<bool>("neons_flashy_incrementing");

                        if (opacity <= 0)
                            inc = true;
                        else if (opacity >= 1)
                            inc = false;

                        if (inc)
                            opacity += opacity_change;
                        else
                            opacity -= opacity_change;

                        veh.SetMetadata<bool>("neons_flashy_incrementing", true, inc);
                        veh.SetMetadata<float>("neon_flashy_opacity", true, opacity);

                        Light light1 = veh.GetMetadata<Light>("neon1_light");
                        Light light2 = veh.GetMetadata<Light>("neon2_light");

                        light1.Position = veh.Position;
                        light2.Position = veh.Position;

                        light1.Intensity = 60 * opacity;
                        light2.Intensity = 60 * (1f - opacity);
                    }
                    else
                    {
                        Light light = veh.GetMetadata<Light>("neon1_light");
                        light.Position = veh.Position;
                        light.Intensity = 60f;
                    }
                }
                else
                {
                    removeList.Add(veh);
                }
            }
            foreach (Vehicle veh in removeList)
            {
                Light light1 = veh.GetMetadata<Light>("neon1_light");
                Light light2 = veh.GetMetadata<Light>("neon2_light");
                light1.Disable();
                light2.Disable();
                neonedVehicles.Remove(veh);
            }
        }

        void TuningMod_PerFrameDrawing(object sender, GraphicsEventArgs e)
        {
            UpdateFlashyNeons();
        }

        /// <summary>
        /// Tests whether the vehicle has this extra. An extra that is already on counts as
        /// available. Otherwise the extra is switched on; if it really turns on, it is switched
        /// back off (enabled is false at that point) and the method returns true. If it stays off,
        /// the vehicle does not support it.
        /// </summary>
        private bool CheckIfBodyPartIsAvalibleForVehicle(Vehicle veh, int extraId)
        {
            bool enabled = GetVehExtra(veh, extraId);
            if (enabled) return true; //if part is on then it order it to stay on.
            this.SetVehicleExtra(veh, extraId, true); //if it's off we turn it on ...
            if (GetVehExtra(veh, extraId))
            {
                this.SetVehicleExtra(veh, extraId, enabled); //... and if it turns on then we turn it off
                return true;
            }
            return false;
        }

        private bool GetVehExtra(Vehicle veh, int extraId)
        {
            return Function.Call<bool>("IS_VEHICLE_EXTRA_TURNED_ON", veh, extraId);
        }
        
        void TuningMod_KeyDown(object sender, GTA.KeyEventArgs e)
        {
            // The metadata check is reached only when the player is in a vehicle, because && stops
            // at the first false test; numpad 5, 2, 8, 4 and 6 lift the centre, back, front, left
            // and right.
            if (this.Player.Character.isInVehicle() && this.pv.GetMetadata<bool>("hydraulics_enabled"))
            {
                switch (e.Key)
                {
                    case Keys.NumPad5:
                        PerformHydraulics(HydraulicsLoc.All);
                        break;
                    case Keys.NumPad2:
                        PerformHydraulics(HydraulicsLoc.Back);
                        break;
                    case Keys.NumPad8:
                        PerformHydraulics(HydraulicsLoc.Front);
                        break;
                    case Keys.NumPad4:
                        PerformHydraulics(HydraulicsLoc.Left);
                        break;
                    case Keys.NumPad6:
                        PerformHydraulics(HydraulicsLoc.Right);
                        break;
                }
            }
            if (e.Key == activationKey)
            {
                if (Player.Character.isInVehicle())
                {
                    // On opening, the menu clears the wanted level, washes and repairs the car,
                    // and loads the toggles from the vehicle's metadata and the neon list. It
                    // probes each body part, greying out extras the car lacks. The proof buttons
                    // are only shown unchecked, and the vehicle is not changed. The menu returns
                    // to the first tab and stashes the player's weapons, which closing the menu
                    // restores.
                    DrawGui = !DrawGui;
                    if (DrawGui)
                    {
                        this.Player.WantedLevel = 0;
                        this.pv.Wash();
                        this.pv.Repair();
                        nameButton.Text = this.pv.Name;

                        flashyToggle.Checked = this.pv.GetMetadata<bool>("neon_flashy");
                        neonsActive.Checked = this.neonedVehicles.Contains(this.pv);
                        hydraulicsToggle.Checked = this.pv.GetMetadata<bool>("hydraulics_enabled");

                        foreach (GButton b in this.bodyParts)
                        {
                            b.Enabled = this.CheckIfBodyPartIsAvalibleForVehicle(this.pv, b.GetTag<int>());
                            if (b.Enabled)
                                b.Checked = this.GetVehExtra(this.pv, b.GetTag<int>());
                            else
                                b.Checked = false;
                        }

                        foreach (GButton p in this.proofs)
                        {
                            p.Checked = false;
                        }
                        (this.gui.Controls["tabControl1"] as GTabControl).ActivePageIndex = 0;

                        this.GivePlayerWeapons(false);
                    }
                    else
                    {
                        this.GivePlayerWeapons(true);
                    }
                }
                else
                    Game.DisplayText("You need to be in vehicle");
            }
            else
            {
                if (DrawGui && e.Key == Keys.LButton)
                {
                    // With the menu open, left mouse clicks go to the GUI, and a right button
                    // press unlocks the camera until the button is released.
                    gui.PerformClick();
                }
                else if (DrawGui && e.Key == Keys.RButton && !AllowCameraMovement)
                {
                    AllowCameraMovement = true;
                }
            }
        }
    }
}
