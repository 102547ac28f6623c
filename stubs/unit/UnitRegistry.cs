// Stands in for the registry entries the unit's USB serial driver makes on Windows when the
// unit is plugged in: the ones mso19multi.SearchReg reads to find the unit and its port.
// Written with the same Microsoft.Win32.Registry API the program reads them with; under mono,
// HKEY_LOCAL_MACHINE lives in files under /etc/mono/registry/LocalMachine (root only).
//   mono UnitRegistry.exe set <port>   the unit is on <port> (the stand-in's pseudo-terminal)
//   mono UnitRegistry.exe remove       no unit: the program starts in its demo mode
using System;
using System.IO;
using Microsoft.Win32;

static class UnitRegistry
{
    const string PortsKey = @"HARDWARE\DEVICEMAP\SERIALCOMM";
    const string PortValue = @"\Device\Silabser0";
    const string UnitKey = @"SYSTEM\CurrentControlSet\Enum\USB\Vid_3195&Pid_f190";
    const string Instance = "00005A5A";

    // Mono keeps key names in lower case, so GetSubKeyNames would list "00005a5a"; the program
    // compares the name as Windows lists it. An empty key directory under that spelling beside
    // the real one puts it in the list too; its values are read through the lower-case key, as
    // mono looks every name up in lower case.
    static string InstanceAsListed()
    {
        string store = Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH") ?? "/etc/mono/registry";
        return Path.Combine(Path.Combine(store, "LocalMachine"), UnitKey.Replace('\\', '/').ToLowerInvariant() + "/" + Instance);
    }

    static int Main(string[] args)
    {
        if (args.Length == 2 && args[0] == "set")
        {
            string port = args[1];
            using (RegistryKey k = Registry.LocalMachine.CreateSubKey(PortsKey))
            {
                k.SetValue(PortValue, port, RegistryValueKind.String);
            }
            using (RegistryKey k = Registry.LocalMachine.CreateSubKey(UnitKey + @"\" + Instance))
            {
                k.SetValue("FriendlyName", "USB serial unit (" + port + ")", RegistryValueKind.String);
                k.SetValue("HardwareID", new string[] { @"USB\Vid_3195&Pid_f190&Rev_0100", @"USB\Vid_3195&Pid_f190" },
                    RegistryValueKind.MultiString);
            }
            Directory.CreateDirectory(InstanceAsListed());
            return 0;
        }
        if (args.Length == 1 && args[0] == "remove")
        {
            using (RegistryKey k = Registry.LocalMachine.OpenSubKey(PortsKey, true))
            {
                if (k != null)
                {
                    k.DeleteValue(PortValue, false);
                }
            }
            if (Directory.Exists(InstanceAsListed()))
            {
                Directory.Delete(InstanceAsListed());
            }
            Registry.LocalMachine.DeleteSubKeyTree(UnitKey, false);
            return 0;
        }
        Console.Error.WriteLine("usage: UnitRegistry.exe set <port> | remove");
        return 2;
    }
}
