/*
 * Reads the stored encoder settings, overwrites and saves them when exactly five command-line
 * arguments are given, then prints the current values on one line.
 */
using System;
using System.IO.Ports;

namespace EncoderComponents.Example
{
    /// <summary>
    /// Retrieves the encoder settings, saves the five given as arguments, and prints them.
    /// </summary>
    public class Program
    {
        public static void Main(string[] args)
        {
            EncoderConfiguration l_objEncoderConfiguration = new EncoderConfiguration();
            // Retrieval runs before the argument check, so with any other argument count the
            // printed values are the stored ones.
            l_objEncoderConfiguration.RetrieveSettings();

            if (args.Length == 5)
            {
                l_objEncoderConfiguration.ComPort = args[0];
                // int.Parse and Enum.Parse throw on text they cannot convert, ending the program
                // before SaveSettings is reached, so nothing is saved.
                l_objEncoderConfiguration.BaudRate = int.Parse(args[1]);
                l_objEncoderConfiguration.DataBits = int.Parse(args[2]);
                l_objEncoderConfiguration.Parity = Enum.Parse<Parity>(args[3]);
                l_objEncoderConfiguration.Coercivity = Enum.Parse<EncoderConfiguration.Coercivities>(args[4]);
                l_objEncoderConfiguration.SaveSettings();
            }

            Console.WriteLine("{0} {1} {2} {3} {4}", l_objEncoderConfiguration.ComPort, l_objEncoderConfiguration.BaudRate,
                l_objEncoderConfiguration.DataBits, l_objEncoderConfiguration.Parity, l_objEncoderConfiguration.Coercivity);
        }
    }
}
