/*
 * Drives the real game frame by frame under Xvfb, as a player would: MainGameClass as Program
 * starts it, virtual pads from SDL's virtual joystick in the libSDL2 that MonoGame ships (as
 * ../shared/padhook does), and keys put into the key list that MonoGame's SDL platform reads.
 * Each game gets its own storage folder. Full mode (not the trial) can be set by tests only.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Puzzlez;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Puzzlez.Tests
{
    sealed class GameDriver : IDisposable
    {
        [StructLayout(LayoutKind.Sequential)]
        struct VirtualJoystickDesc
        {
            public ushort version, type, naxes, nbuttons, nhats, vendor_id, product_id, padding;
            public uint button_mask, axis_mask;
            public IntPtr name, userdata, Update, SetPlayerIndex, Rumble, RumbleTriggers, SetLED, SendEffect;
        }
        delegate int AttachFn(ref VirtualJoystickDesc desc);
        delegate IntPtr OpenFn(int index);
        delegate int SetButtonFn(IntPtr joystick, int button, byte value);
        delegate int SetAxisFn(IntPtr joystick, int axis, short value);
        delegate int JoystickFn(IntPtr joystick);
        delegate int IndexFn(int index);
        delegate int CountFn();

        static readonly Buttons[] PadButtons = { Buttons.A, Buttons.B, Buttons.X, Buttons.Y, Buttons.Back, Buttons.BigButton, Buttons.Start,
            Buttons.LeftStick, Buttons.RightStick, Buttons.LeftShoulder, Buttons.RightShoulder,
            Buttons.DPadUp, Buttons.DPadDown, Buttons.DPadLeft, Buttons.DPadRight };
        static readonly IntPtr sdl = NativeLibrary.Load(Path.Combine(AppContext.BaseDirectory, "runtimes",
            RuntimeInformation.ProcessArchitecture == Architecture.Arm64 ? "linux-arm64" : "linux-x64", "native", "libSDL2-2.0.so.0"));
        static readonly SetButtonFn setButton = Fn<SetButtonFn>("SDL_JoystickSetVirtualButton");
        static readonly SetAxisFn setAxis = Fn<SetAxisFn>("SDL_JoystickSetVirtualAxis");

        static T Fn<T>(string name) => Marshal.GetDelegateForFunctionPointer<T>(NativeLibrary.GetExport(sdl, name));

        public readonly MainGameClass Game;
        public readonly ScreenManager Screens;
        public readonly string StorageFolder;
        readonly object platform;
        readonly MethodInfo pumpEvents;
        readonly FieldInfo isExiting;
        readonly List<Keys> keys;
        readonly List<IntPtr> pads = new List<IntPtr>();

        public GameDriver(int padCount = 1, string storageFolder = null, bool fullMode = false)
        {
            FullMode = fullMode;
            StorageFolder = storageFolder ?? Directory.CreateTempSubdirectory("puzzlez-tests").FullName;
            Environment.SetEnvironmentVariable("PUZZLEZ_STORAGE", StorageFolder);

            Game = new MainGameClass();
            Screens = Game.Components.OfType<ScreenManager>().Single();
            platform = typeof(Game).GetField("Platform", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Game);
            pumpEvents = platform.GetType().GetMethod("SdlRunLoop", BindingFlags.NonPublic | BindingFlags.Instance);
            isExiting = platform.GetType().GetField("_isExiting", BindingFlags.NonPublic | BindingFlags.Instance);
            keys = (List<Keys>)platform.GetType().GetField("_keys", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(platform);
            Game.RunOneFrame();

            for (int i = 0; i < padCount; i++)
            {
                pads.Add(AttachPad());
                Frames(3);
            }
        }

        /// <summary>
        /// Plugs in a virtual pad; SDL must have started.
        /// </summary>
        public static IntPtr AttachPad()
        {
            VirtualJoystickDesc desc = new VirtualJoystickDesc { version = 1, type = 1, naxes = 6, nbuttons = 15, name = Marshal.StringToHGlobalAnsi("test pad") };
            IntPtr pad = Fn<OpenFn>("SDL_JoystickOpen")(Fn<AttachFn>("SDL_JoystickAttachVirtualEx")(ref desc));
            setAxis(pad, 4, short.MinValue);
            setAxis(pad, 5, short.MinValue);
            return pad;
        }

        /// <summary>
        /// Unplugs that pad.
        /// </summary>
        public void Unplug(int pad)
        {
            int id = Fn<JoystickFn>("SDL_JoystickInstanceID")(pads[pad]);
            for (int i = 0; i < Fn<CountFn>("SDL_NumJoysticks")(); i++)
                if (Fn<IndexFn>("SDL_JoystickGetDeviceInstanceID")(i) == id)
                    Fn<IndexFn>("SDL_JoystickDetachVirtual")(i);
            Frames(3);
        }

        /// <summary>
        /// Plugs a new pad in for that one, which takes the first free player slot.
        /// </summary>
        public void Plug(int pad)
        {
            pads[pad] = AttachPad();
            Frames(3);
        }

        /// <summary>
        /// The stand-in always answers trial; only tests change that, through its private field.
        /// </summary>
        public static bool FullMode
        {
            set { typeof(Guide).GetField("isTrialMode", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, !value); }
        }

        public GameScreen Top
        {
            get { return Screens.GetScreens().LastOrDefault(); }
        }

        public bool HasExited { get; private set; }

        public void Frames(int count)
        {
            for (int i = 0; i < count && !HasExited; i++)
            {
                pumpEvents.Invoke(platform, null);
                Game.Tick();
                HasExited = (int)isExiting.GetValue(platform) > 0;
            }
        }

        /// <summary>
        /// Runs frames until the top screen is an active T, and returns it.
        /// </summary>
        public T WaitFor<T>(int maxFrames = 900) where T : GameScreen
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (Top is T screen && screen.ScreenState == ScreenState.Active)
                    return screen;
                Frames(1);
            }
            throw new Xunit.Sdk.XunitException("no active " + typeof(T).Name + " on top; the screens are " +
                string.Join(", ", Screens.GetScreens().Select(s => s.GetType().Name + " " + s.ScreenState)));
        }

        public void Press(Buttons button, int pad = 0)
        {
            Hold(button, true, pad);
            Frames(2);
            Hold(button, false, pad);
            Frames(2);
        }

        public void Hold(Buttons button, bool down, int pad = 0)
        {
            Hold(pads[pad], button, down);
        }

        public static void Hold(IntPtr pad, Buttons button, bool down)
        {
            if (button == Buttons.LeftTrigger || button == Buttons.RightTrigger)
                setAxis(pad, button == Buttons.LeftTrigger ? 4 : 5, down ? short.MaxValue : short.MinValue);
            else
                setButton(pad, Array.IndexOf(PadButtons, button), (byte)(down ? 1 : 0));
        }

        /// <summary>
        /// Holds the left stick at x, y (-1 to 1, +y up) for some frames, then lets it go.
        /// </summary>
        public void Stick(float x, float y, int frames = 2, int pad = 0)
        {
            setAxis(pads[pad], 0, (short)(x * 32767));
            setAxis(pads[pad], 1, (short)(-y * 32767));
            Frames(frames);
            setAxis(pads[pad], 0, 0);
            setAxis(pads[pad], 1, 0);
            Frames(2);
        }

        public void Key(Keys key)
        {
            keys.Add(key);
            Frames(2);
            keys.Remove(key);
            Frames(2);
        }

        /// <summary>
        /// From the title screen, Start on pad one leads to the main menu.
        /// </summary>
        public MainMenuScreen StartToMainMenu()
        {
            WaitFor<StartScreen>();
            Press(Buttons.Start);
            return WaitFor<MainMenuScreen>();
        }

        /// <summary>
        /// Moves down the current menu to the entry with that text and selects it.
        /// </summary>
        public void Choose(string entry, int pad = 0)
        {
            Choose((MenuScreen)Top, entry, button => Press(button, pad));
        }

        /// <summary>
        /// Moves down that menu to the entry with that text and selects it, pressing with press.
        /// </summary>
        public static void Choose(MenuScreen menu, string entry, Action<Buttons> press)
        {
            int index = Entries(menu).IndexOf(entry);
            Assert.True(index >= 0, entry + " is not in " + string.Join(", ", Entries(menu)));
            while (Field<int>(menu, "selectedEntry") != index)
                press(Buttons.DPadDown);
            press(Buttons.A);
        }

        public static List<string> Entries(MenuScreen menu)
        {
            return Field<List<MenuEntry>>(menu, "menuEntries").Select(e => e.Text).ToList();
        }

        /// <summary>
        /// Reads a private field, for what the screens only draw.
        /// </summary>
        public static T Field<T>(object owner, string name)
        {
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                if (field != null)
                    return (T)field.GetValue(owner);
            }
            throw new ArgumentException(name);
        }

        public void Dispose()
        {
            FullMode = false;
            Game.Dispose();
            // Game.Run deletes the GL contexts queued here, but this game never ran its loop and
            // its contexts went with the display; a later Run would delete them again and crash.
            ((List<IntPtr>)typeof(Microsoft.Xna.Framework.Graphics.GraphicsDevice).GetField("_disposeContexts", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
        }
    }
}
