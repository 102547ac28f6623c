// Stands in for the registry entries the unit's USB serial driver makes on Windows when the
// unit is plugged in: the ones mso19multi.SearchReg reads to find the unit and its port.
// Written with the same Microsoft.Win32.Registry API the program reads them with; under mono,
// HKEY_LOCAL_MACHINE lives in files under /etc/mono/registry/LocalMachine (root only).
//   mono UnitRegistry.exe set <port> [n]   unit n (default 0) is on <port> (the stand-in's
//                                          pseudo-terminal), as \Device\Silabser<n>
//   mono UnitRegistry.exe remove [n]       unit n is gone; with no unit left the program starts
//                                          in its demo mode
// SearchReg takes a port as a unit's when the 00005A5A key's FriendlyName contains the port's
// name, so with several units that FriendlyName names each of their ports.
using System;
using System.IO;
using Microsoft.Win32;

static class UnitRegistry
{
    const string PortsKey = @"HARDWARE\DEVICEMAP\SERIALCOMM";
    const string PortValue = @"\Device\Silabser";
    const string UnitKey = @"SYSTEM\CurrentControlSet\Enum\USB\Vid_3195&Pid_f190";
    const string Instance = "00005A5A";

    // Mono keeps key names in lower case, so GetSubKeyNames would list "00005a5a"; the program
    // compares the name as Windows lists it. A link under that spelling to the real key's
    // directory puts it in the list too. A directory of its own would not do: with MONO_IOMAP=all
    // mono writes values.xml to whichever spelling the directory lists first.
    static string InstanceAsListed()
    {
        string store = Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH") ?? "/etc/mono/registry";
        return Path.Combine(Path.Combine(store, "LocalMachine"), UnitKey.Replace('\\', '/').ToLowerInvariant() + "/" + Instance);
    }

    static int Main(string[] args)
    {
        // The unit's number n: set's third argument, remove's second.
        string n = "0";
        if (args.Length == 3 && args[0] == "set" || args.Length == 2 && args[0] == "remove")
        {
            n = args[args.Length - 1];
        }
        if ((args.Length == 2 || args.Length == 3) && args[0] == "set")
        {
            string port = args[1];
            using (RegistryKey k = Registry.LocalMachine.CreateSubKey(PortsKey))
            {
                k.SetValue(PortValue + n, port, RegistryValueKind.String);
            }
            using (RegistryKey k = Registry.LocalMachine.CreateSubKey(UnitKey + @"\" + Instance))
            {
                string name = (string)k.GetValue("FriendlyName", "USB serial unit");
                if (!name.Contains("(" + port + ")"))
                {
                    name += " (" + port + ")";
                }
                k.SetValue("FriendlyName", name, RegistryValueKind.String);
                k.SetValue("HardwareID", new string[] { @"USB\Vid_3195&Pid_f190&Rev_0100", @"USB\Vid_3195&Pid_f190" },
                    RegistryValueKind.MultiString);
            }
            Mono.Unix.Native.Syscall.symlink(Instance.ToLowerInvariant(), InstanceAsListed());
            return 0;
        }
        if ((args.Length == 1 || args.Length == 2) && args[0] == "remove")
        {
            bool unitsLeft = false;
            using (RegistryKey k = Registry.LocalMachine.OpenSubKey(PortsKey, true))
            {
                if (k != null)
                {
                    string port = (string)k.GetValue(PortValue + n);
                    k.DeleteValue(PortValue + n, false);
                    foreach (string v in k.GetValueNames())
                    {
                        unitsLeft |= v.StartsWith(PortValue);
                    }
                    using (RegistryKey u = Registry.LocalMachine.OpenSubKey(UnitKey + @"\" + Instance, true))
                    {
                        if (unitsLeft && u != null && port != null)
                        {
                            u.SetValue("FriendlyName", ((string)u.GetValue("FriendlyName", "")).Replace(" (" + port + ")", ""));
                        }
                    }
                }
            }
            if (unitsLeft)
            {
                return 0;
            }
            if (Directory.Exists(InstanceAsListed()))
            {
                Directory.Delete(InstanceAsListed(), true);
            }
            Registry.LocalMachine.DeleteSubKeyTree(UnitKey, false);
            return 0;
        }
        Console.Error.WriteLine("usage: UnitRegistry.exe set <port> [n] | remove [n]");
        return 2;
    }
}
