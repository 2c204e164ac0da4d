using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using GTA;
using GTA.Native;
using Xunit;

// The tests share the game and the cursor, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace _wellaNex.Tests
{
    /// <summary>
    /// Each test seats the player in a new SULTAN with extras 1 to 3, creates TuningMod as the host
    /// does and drives it only through its events: keys, frames and clicks at the cursor.
    /// </summary>
    public class TuningModTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets a fresh car, while the
        /// player and the rest of Game stay shared and static.
        /// </summary>
        Vehicle car = new Vehicle("SULTAN", 1, 2, 3);
        Ped player = Game.LocalPlayer.Character;
        StringWriter output = new StringWriter();
        TuningMod mod;

        public TuningModTests()
        {
            // Game.Resolution is set to the real screen size before the mod exists, because Click
            // moves the real cursor in screen pixels.
            Game.Resolution = Screen.PrimaryScreen.Bounds.Size;
            player.CurrentVehicle = car;
            // Set after seating the player, so "player in SULTAN" is not captured, but everything
            // the mod prints from its creation on is.
            Console.SetOut(output);
            mod = new TuningMod();
        }

        void Press(Keys key)
        {
            mod.RaiseKeyDown(key);
            mod.RaiseKeyUp(key);
        }

        /// <summary>
        /// Moves the cursor to a point given in screen fractions and clicks there.
        /// </summary>
        void Click(float x, float y)
        {
            // At 1920 by 1080, Click(0.9f, 0.045f) puts the cursor at (1728, 48); the cast drops
            // fractions of a pixel.
            Cursor.Position = new Point((int)(x * Game.Resolution.Width), (int)(y * Game.Resolution.Height));
            Press(Keys.LButton);
        }

        void ClickTab(int page)
        {
            // Aims at the middle of header row page, x 0.9 lying inside headers that start at 0.8;
            // page 3 gives y 0.105, inside 0.09 to 0.12.
            Click(0.9f, 0.03f * page + 0.015f);
        }

        void ClickColor(int index)
        {
            // Cell centre in a picker at the page's top-left with 14 cells of 0.02 by 0.03 per
            // row: index 20 is column 6, row 1, so (0.13, 0.045).
            Click(0.02f * (index % 14) + 0.01f, 0.03f * (index / 14) + 0.015f);
        }

        Bitmap Frame()
        {
            // A new bitmap starts fully transparent, and each call raises one PerFrameDrawing, so
            // calling Frame also advances per-frame behaviour such as neon flashing.
            Bitmap frame = new Bitmap(Game.Resolution.Width, Game.Resolution.Height);
            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(frame))
                mod.RaisePerFrameDrawing(new GTA.Graphics(g));
            return frame;
        }

        /// <summary>
        /// Whether the control whose right end is at x and whose row is row (0.03 high) is drawn checked.
        /// </summary>
        bool IsGold(float x, int row)
        {
            // Samples 2 pixels left of the right end, in the middle of the row; x 1f hits the
            // right end of the headers, which span 0.8 to 1.
            Color c = Frame().GetPixel((int)(x * Game.Resolution.Width) - 2, (int)((0.03f * row + 0.015f) * Game.Resolution.Height));
            return c.R > 200 && c.G > 150 && c.B < 50;
        }

        string LastLine()
        {
            // With nothing captured, lines is empty and the index below throws.
            string[] lines = output.ToString().Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            return lines[lines.Length - 1];
        }

        bool ExtraOn(int id)
        {
            return Function.Call<bool>("IS_VEHICLE_EXTRA_TURNED_ON", car, id);
        }

        [Fact]
        public void KeyFileNamesTheActivationKeyAndAnUnknownNameLeavesF12()
        {
            Directory.CreateDirectory("scripts");
            try
            {
                File.WriteAllText("scripts/TuningModKey.txt", "f11\n");
                mod = new TuningMod();
                Press(Keys.F12);
                // The mod was rebuilt after the file was written; F12 now does nothing, while
                // lowercase f11 opens and a second F11 closes.
                Assert.False(car.FreezePosition);
                Press(Keys.F11);
                Assert.True(car.FreezePosition);
                Press(Keys.F11);

                File.WriteAllText("scripts/TuningModKey.txt", "NoSuchKey\n");
                mod = new TuningMod();
                Press(Keys.F12);
                // F12 opening again proves an unreadable key name falls back to F12.
                Assert.True(car.FreezePosition);
            }
            finally
            {
                File.Delete("scripts/TuningModKey.txt");
            }
        }

        [Fact]
        public void OpeningFreezesCleansAndDisarmsAndClosingUndoesIt()
        {
            Game.LocalPlayer.WantedLevel = 4;
            player.Weapons.FromType(Weapon.Rifle_M4).Ammo = 90;
            Press(Keys.F12);
            // Opening zeroed the wanted level and M4 ammo set just before; closing below brings
            // the 90 rounds back.
            Assert.True(car.FreezePosition && player.FreezePosition);
            Assert.Equal(0, Game.LocalPlayer.WantedLevel);
            Assert.Equal(0, player.Weapons.FromType(Weapon.Rifle_M4).Ammo);
            foreach (string line in new string[] { "SULTAN washed", "SULTAN repaired", "camera activated" })
                Assert.Contains(line, output.ToString());
            Bitmap frame = Frame();
            bool nameShown = false;
            for (int x = 0; x < 0.3f * frame.Width; x++)
                for (int y = 0; y < 0.03f * frame.Height; y++)
                    nameShown |= frame.GetPixel(x, y).B > 200;
            Assert.True(nameShown);

            Press(Keys.F12);
            Assert.False(car.FreezePosition || player.FreezePosition);
            Assert.Equal(90, player.Weapons.FromType(Weapon.Rifle_M4).Ammo);
            Assert.Contains("camera deactivated", output.ToString());

            player.CurrentVehicle = null;
            Press(Keys.F12);
            Assert.Equal("display: You need to be in vehicle", LastLine());
            // On foot, F12 only displays the message and the GUI stays undrawn.
            Assert.False(IsGold(1f, 0));
        }

        [Fact]
        public void GuiDrawsOnlyWhileOpenAndHeadersSwitchPages()
        {
            // Before opening, the first header's area stays fully transparent.
            Assert.Equal(0, Frame().GetPixel(Game.Resolution.Width - 2, 15).A);
            Press(Keys.F12);
            Assert.True(IsGold(1f, 0));
            ClickTab(3);
            Assert.True(IsGold(1f, 3));
            Assert.False(IsGold(1f, 0));
            Press(Keys.F12);
            Press(Keys.F12);
            // Closing and reopening brings back page 0 rather than the last page shown.
            Assert.True(IsGold(1f, 0));
        }

        [Fact]
        public void BodyPartsSwitchTheCarsExtras()
        {
            Press(Keys.F12);
            ClickTab(1);
            Click(0.15f, 0.015f);
            Assert.True(ExtraOn(1));
            // y 0.135 is row 4, whose button is left unchecked after this click.
            Click(0.15f, 0.135f);
            Assert.False(IsGold(0.3f, 4));

            Press(Keys.F12);
            // While closed, extra 1 is turned off and extra 2 on behind the mod's back; after
            // reopening, rows 0 and 1 show these states, so buttons are read from the car on
            // opening.
            Function.Call("TURN_OFF_VEHICLE_EXTRA", car, 1, true);
            Function.Call("TURN_OFF_VEHICLE_EXTRA", car, 2, false);
            Press(Keys.F12);
            ClickTab(1);
            Assert.False(IsGold(0.3f, 0));
            Assert.True(IsGold(0.3f, 1));
        }

        [Fact]
        public void EachPickerPaintsItsOwnColourOnlyWhileTheCameraIsFixed()
        {
            Press(Keys.F12);
            for (int page = 2; page <= 5; page++)
            {
                ClickTab(page);
                ClickColor(page * 10);
            }
            // Pages 2 to 5 each set one colour slot: Color1, Color2, SpecularColor1,
            // SpecularColor2.
            Assert.Equal(new int[] { 20, 30, 40, 50 }, new int[] { car.Color1.Index, car.Color2.Index, car.SpecularColor1.Index, car.SpecularColor2.Index });

            mod.RaiseKeyDown(Keys.RButton);
            // While RButton is held, a picker click changes nothing.
            ClickColor(7);
            Assert.Equal(50, car.SpecularColor2.Index);
            mod.RaiseKeyUp(Keys.RButton);
            // Index 139 is column 13, row 9, inside the picker's ten rows but at or past its 134
            // colours, so it is ignored.
            ClickColor(139);
            Assert.Equal(50, car.SpecularColor2.Index);
            ClickColor(7);
            Assert.Equal(7, car.SpecularColor2.Index);
        }

        [Fact]
        public void NeonsLightColourAndFlashUntilTheCarIsGone()
        {
            Press(Keys.F12);
            ClickTab(6);
            ClickColor(9);
            Click(0.48f, 0.145f);
            Light light1 = car.GetMetadata<Light>("neon1_light");
            Light light2 = car.GetMetadata<Light>("neon2_light");
            Assert.True(light1.Enabled && light2.Enabled);
            // Colour 9 was picked before the neons were switched on and did not reach the light.
            Assert.NotEqual(new ColorIndex(9).ToColor(), light1.Color);
            ClickColor(9);
            ClickTab(7);
            ClickColor(11);
            Assert.Equal(new ColorIndex(9).ToColor(), light1.Color);
            Assert.Equal(new ColorIndex(11).ToColor(), light2.Color);

            Click(0.48f, 0.065f);
            Frame();
            Assert.Equal(4.2, light1.Intensity, 3);
            // One frame after flashing starts, light1 rose by 4.2 and light2 fell by 4.2, from 60;
            // the next frame repeats the step.
            Assert.Equal(55.8, light2.Intensity, 3);
            Frame();
            Assert.Equal(8.4, light1.Intensity, 3);
            Assert.Equal(51.6, light2.Intensity, 3);

            Click(0.48f, 0.065f);
            Frame();
            // A second click stops the flashing and sets light1 back to 60.
            Assert.Equal(60, light1.Intensity, 3);

            car.Delete();
            Frame();
            // The first frame after the car stops existing switches both lights off.
            Assert.False(light1.Enabled || light2.Enabled);
        }

        [Fact]
        public void HydraulicsArePerCarAndPushOnlyOnAllWheels()
        {
            Press(Keys.F12);
            ClickTab(8);
            // Row 2 on page 8 turns on hydraulics for this car, and the click itself gives one
            // push.
            Click(0.15f, 0.065f);
            Assert.Equal("SULTAN force (0.1, 0.1, 1.5) rotation (0, 0, 0)", LastLine());
            Press(Keys.F12);

            player.CurrentVehicle = new Vehicle("ADMIRAL");
            Press(Keys.NumPad5);
            // The ADMIRAL has no hydraulics, so NumPad5 prints nothing and the seating line stays
            // last.
            Assert.Equal("player in ADMIRAL", LastLine());

            player.CurrentVehicle = car;
            string[] rotations = { "(0, 0.7, 0)", "(0, -0.7, 0)", "(-0.35, 0, 0)", "(0.35, 0, 0)" };
            Keys[] keys = { Keys.NumPad8, Keys.NumPad2, Keys.NumPad4, Keys.NumPad6 };
            for (int i = 0; i < keys.Length; i++)
            {
                Press(keys[i]);
                Assert.Equal("SULTAN force (0.1, 0.1, 1.5) rotation " + rotations[i], LastLine());
            }
            car.isOnAllWheels = false;
            Press(Keys.NumPad5);
            // Off the ground nothing is pushed, so the NumPad6 line stays last.
            Assert.EndsWith(rotations[3], LastLine());
        }

        [Fact]
        public void ProofButtonsPassBulletFireAndExplosionInOrder()
        {
            Press(Keys.F12);
            ClickTab(9);
            Click(0.15f, 0.095f);
            // Each click prints all five flags and keeps the earlier ones; collisions and melee
            // stay False.
            Assert.Equal("SULTAN proof to bullets False, fire True, explosions False, collisions False, melee False", LastLine());
            Click(0.15f, 0.125f);
            Assert.Equal("SULTAN proof to bullets False, fire True, explosions True, collisions False, melee False", LastLine());
            Click(0.15f, 0.065f);
            Assert.Equal("SULTAN proof to bullets True, fire True, explosions True, collisions False, melee False", LastLine());
        }

        [Fact]
        public void SpawnButtonsCreateACarAndABlackSentinel()
        {
            Press(Keys.F12);
            Click(0.15f, 0.095f);
            Assert.Contains(" created at ", output.ToString());
            // Row 5 creates a SENTINEL that is set black in both colours and washed.
            Click(0.15f, 0.175f);
            foreach (string line in new string[] { "SENTINEL created at ", "SENTINEL Color1 = 0", "SENTINEL Color2 = 0", "SENTINEL washed" })
                Assert.Contains(line, output.ToString());
        }
    }
}
