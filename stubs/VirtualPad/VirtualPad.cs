// Stand-in for a gamepad, which these machines don't have. Loaded into the game as a .NET startup
// hook (DOTNET_STARTUP_HOOKS=<path>/VirtualPad.dll), it waits until MonoGame has initialised SDL,
// attaches one SDL virtual game controller to that same SDL library (so MonoGame's GamePad reports
// it on PlayerIndex.One) and drives it from the plain-text script named by VIRTUAL_PAD_SCRIPT:
// one step a line, "<seconds> <control> <value>", seconds counted from the attach, '#' starts a
// comment. Buttons (A B X Y Back Start LeftStick RightStick LeftShoulder RightShoulder DPadUp
// DPadDown DPadLeft DPadRight) take 1 (down) or 0 (up); axes (LeftX LeftY RightX RightY, up and
// right positive as XNA reads them; LeftTrigger RightTrigger, 0..1) take -1..1. Each step applied
// and each vibration the game sets is printed to standard output.
using System;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

internal static unsafe class StartupHook
{
    // SDL_GameControllerButton order, which SDL's virtual controller maps its buttons in.
    static readonly string[] buttons = { "A", "B", "X", "Y", "Back", "Guide", "Start", "LeftStick", "RightStick",
                                         "LeftShoulder", "RightShoulder", "DPadUp", "DPadDown", "DPadLeft", "DPadRight" };
    // SDL_GameControllerAxis order.
    static readonly string[] axes = { "LeftX", "LeftY", "RightX", "RightY", "LeftTrigger", "RightTrigger" };

    const int SDL_INIT_GAMECONTROLLER = 0x2000;
    const int RTLD_NOW = 2, RTLD_NOLOAD = 4;

    [StructLayout(LayoutKind.Sequential)]
    struct VirtualJoystickDesc
    {
        public ushort version, type, naxes, nbuttons, nhats, vendor_id, product_id, padding;
        public uint button_mask, axis_mask;
        public IntPtr name, userdata, Update, SetPlayerIndex, Rumble, RumbleTriggers, SetLED, SendEffect;
    }

    [DllImport("libc", EntryPoint = "dlopen")]
    static extern IntPtr dlopen(string path, int flags);

    internal static string last_vibration = "0.0 0.0";

    public static void Initialize()
    {
        string script = Environment.GetEnvironmentVariable("VIRTUAL_PAD_SCRIPT");
        string[] lines = script != null ? File.ReadAllLines(script) : new string[0];
        new Thread(() => Run(lines)) { IsBackground = true, Name = "VirtualPad" }.Start();
    }

    /// <summary>
    /// The SDL library MonoGame loaded: its own copy beside the game where the package ships one,
    /// else the system's.
    /// </summary>
    static IntPtr FindSdl()
    {
        string name = "libSDL2-2.0.so.0";
        string[] paths = {
            Path.Combine(AppContext.BaseDirectory, "runtimes", RuntimeInformation.RuntimeIdentifier, "native", name),
            Path.Combine(AppContext.BaseDirectory, "runtimes", "linux-" + RuntimeInformation.ProcessArchitecture.ToString().ToLowerInvariant(), "native", name),
            Path.Combine(AppContext.BaseDirectory, name),
            name };
        foreach (string path in paths)
        {
            IntPtr handle = dlopen(path, RTLD_NOW | RTLD_NOLOAD);
            if (handle != IntPtr.Zero)
                return handle;
        }
        return IntPtr.Zero;
    }

    [UnmanagedCallersOnly]
    static int Rumble(IntPtr userdata, ushort low, ushort high)
    {
        string vibration = FormattableString.Invariant($"{low / 65535f:0.0} {high / 65535f:0.0}");
        if (vibration != last_vibration)
        {
            last_vibration = vibration;
            Console.WriteLine("pad vibration " + vibration);
        }
        return 0;
    }

    static IntPtr joystick;
    static delegate* unmanaged<IntPtr, int, short, int> setAxis;
    static delegate* unmanaged<IntPtr, int, byte, int> setButton;

    /// <summary>
    /// Waits until the game has initialised SDL, then attaches the pad to it.
    /// </summary>
    internal static void Attach()
    {
        IntPtr sdl;
        while ((sdl = FindSdl()) == IntPtr.Zero)
            Thread.Sleep(50);
        var wasInit = (delegate* unmanaged<uint, uint>)NativeLibrary.GetExport(sdl, "SDL_WasInit");
        while (wasInit(SDL_INIT_GAMECONTROLLER) == 0)
            Thread.Sleep(50);

        var attach = (delegate* unmanaged<VirtualJoystickDesc*, int>)NativeLibrary.GetExport(sdl, "SDL_JoystickAttachVirtualEx");
        var open = (delegate* unmanaged<int, IntPtr>)NativeLibrary.GetExport(sdl, "SDL_JoystickOpen");
        setAxis = (delegate* unmanaged<IntPtr, int, short, int>)NativeLibrary.GetExport(sdl, "SDL_JoystickSetVirtualAxis");
        setButton = (delegate* unmanaged<IntPtr, int, byte, int>)NativeLibrary.GetExport(sdl, "SDL_JoystickSetVirtualButton");

        VirtualJoystickDesc desc = new VirtualJoystickDesc
        {
            version = 1,
            type = 1, // SDL_JOYSTICK_TYPE_GAMECONTROLLER
            naxes = (ushort)axes.Length,
            nbuttons = (ushort)buttons.Length,
            name = Marshal.StringToHGlobalAnsi("Virtual Pad"),
            Rumble = (IntPtr)(delegate* unmanaged<IntPtr, ushort, ushort, int>)&Rumble,
        };
        joystick = open(attach(&desc));
        Console.WriteLine("pad attached");
    }

    /// <summary>
    /// Sets one control: a button to down (non-zero) or up, or an axis to a value.
    /// </summary>
    internal static void Set(string control, float value)
    {
        int b = Array.IndexOf(buttons, control);
        int a = Array.IndexOf(axes, control);
        if (b >= 0)
            setButton(joystick, b, (byte)(value != 0 ? 1 : 0));
        else if (a >= 4)
            setAxis(joystick, a, (short)Math.Clamp(-32768 + value * 65535, -32768, 32767));
        else if (a >= 0)
            setAxis(joystick, a, (short)Math.Clamp((a % 2 == 1 ? -value : value) * 32767, -32768, 32767));
        else
            throw new ArgumentException("Unknown control: " + control);
    }

    static void Run(string[] lines)
    {
        Attach();

        DateTime start = DateTime.UtcNow;
        foreach (string raw in lines)
        {
            string line = raw.Split('#')[0].Trim();
            if (line.Length == 0)
                continue;
            string[] step = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            double at = double.Parse(step[0], CultureInfo.InvariantCulture);
            float value = float.Parse(step[2], CultureInfo.InvariantCulture);

            TimeSpan wait = start.AddSeconds(at) - DateTime.UtcNow;
            if (wait > TimeSpan.Zero)
                Thread.Sleep(wait);

            Set(step[1], value);
            Console.WriteLine(FormattableString.Invariant($"pad {at:0.00} {step[1]} {value}"));
        }
    }
}
