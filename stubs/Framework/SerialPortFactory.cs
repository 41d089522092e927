// Stand-in for the framework's serial-port access: the names of the serial ports this machine has.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Solribex.Framework.Infraestrutura.Native
{
    public class SerialPortFactory
    {
        private static readonly string[] Padroes = { "ttyS*", "ttyUSB*", "ttyACM*", "ttyHSL*", "cu.*" };

        public IEnumerable<string> GetPortNames()
        {
            if (!Directory.Exists("/dev"))
                return Array.Empty<string>();
            return Padroes.SelectMany(p => Directory.EnumerateFileSystemEntries("/dev", p)).OrderBy(n => n, StringComparer.Ordinal).ToList();
        }
    }
}
