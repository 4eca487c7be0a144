/*
 * Holds serial-port and coercivity settings for an encoder and persists them as XML under the
 * machine-wide application data folder. RetrieveSettings reads the file, if present, into a fresh
 * instance and copies its values onto this one. SaveSettings writes this instance out through the
 * same serializer, so only values exposed by public properties round-trip.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Xml.Serialization;

namespace EncoderComponents
{
    public class EncoderConfiguration
    {
        public enum Coercivities { COERCIVITY_HIGH, COERCIVITY_LOW };

        /// <summary>
        /// Relative path; both methods combine it with the common application data folder each time
        /// they run.
        /// </summary>
        private string m_configDataLocation = "Valvivio\\Aurora\\MSR206Settings.xml";
        private string m_ComPort = "COM1";
        private int m_BaudRate = 9600;
        private int m_DataBits = 8;
        /// <summary>
        /// Never initialised, so it starts at Parity.None until loaded or assigned.
        /// </summary>
        private Parity m_Parity;
        /// <summary>
        /// Starts at COERCIVITY_HIGH, the enum's first member.
        /// </summary>
        private Coercivities m_Coercivity;

        public EncoderConfiguration()
        {
        }

        /// <summary>
        /// Retrieves the current device configuration.
        /// </summary>
        public void RetrieveSettings()
        {
            string dataDirectory = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            // With no file, nothing changes and the current values, defaults included, stay.
            if (File.Exists(Path.Combine(dataDirectory, m_configDataLocation)))
            {
                XmlSerializer ser = new XmlSerializer(typeof(EncoderConfiguration));
                using (FileStream fs = new FileStream(Path.Combine(dataDirectory, m_configDataLocation), FileMode.Open, FileAccess.Read))
                {
                    // A malformed file makes Deserialize throw InvalidOperationException, which is
                    // swallowed before any copy, so every field keeps its prior value.
                    try
                    {
                        // The serializer builds the instance via the parameterless constructor and
                        // fills it through the public setters.
                        EncoderConfiguration l_objEncoderConfiguration = (EncoderConfiguration)ser.Deserialize(fs);

                        m_ComPort = l_objEncoderConfiguration.m_ComPort;
                        m_BaudRate = l_objEncoderConfiguration.m_BaudRate;
                        m_DataBits = l_objEncoderConfiguration.m_DataBits;
                        m_Parity = l_objEncoderConfiguration.m_Parity;
                        m_Coercivity = l_objEncoderConfiguration.m_Coercivity;
                    }
                    catch (InvalidOperationException) { }
                }
            }
        }

        /// <summary>
        /// Saves the current DeviceConfiguration to the device configuration file.
        /// </summary>
        public void SaveSettings()
        {
            XmlSerializer ser = new XmlSerializer(typeof(EncoderConfiguration));

            using (MemoryStream ms = new MemoryStream())
            {
                // Serializing into memory first means the file is opened and truncated only after
                // serialization succeeds.
                ser.Serialize(ms, this);

                using (FileStream fs = new FileStream(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                    m_configDataLocation), FileMode.Create))
                {
                    ms.WriteTo(fs);
                }
                ms.Position = 0;
            }
        }

        /// <summary>
        /// XmlSerializer reads and writes these public properties; a field without one is not
        /// saved.
        /// </summary>
        public string ComPort
        {
            get { return m_ComPort; }
            set { m_ComPort = value; }
        }

        public int BaudRate
        {
            get { return m_BaudRate; }
            set { m_BaudRate = value; }
        }

        public int DataBits
        {
            get { return m_DataBits; }
            set { m_DataBits = value; }
        }

        public Parity Parity
        {
            get { return m_Parity; }
            set { m_Parity = value; }
        }

        public Coercivities Coercivity
        {
            get { return m_Coercivity; }
            set { m_Coercivity = value; }
        }
    }
}
