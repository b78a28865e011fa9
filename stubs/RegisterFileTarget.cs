// Stand-in for the target's hardware: its registers come from a file, one a line, KEY=VALUE in hex.
// KEY is bb:dd.f+oo for a PCI configuration dword, else a memory address; a register the file lacks reads 0.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Intel.GALDETRO.Services.HostInterface;

namespace Stubs
{
    public class RegisterFileTarget : IHostInterface
    {
        private readonly Dictionary<string, uint> registers = new Dictionary<string, uint>(StringComparer.OrdinalIgnoreCase);

        public RegisterFileTarget(string path)
        {
            foreach (string line in File.ReadAllLines(path))
            {
                string[] pair = line.Split('=');
                if (pair.Length == 2)
                    registers[pair[0].Trim()] = uint.Parse(pair[1].Trim(), NumberStyles.HexNumber);
            }
        }

        public uint ReadPciDword(byte bus, byte device, byte function, uint offset)
        {
            return Read($"{bus:X2}:{device:X2}.{function:X}+{offset:X2}");
        }

        public uint HTreadUint(ulong address)
        {
            return Read(address.ToString("X"));
        }

        private uint Read(string key)
        {
            return registers.TryGetValue(key, out uint value) ? value : 0;
        }
    }
}
