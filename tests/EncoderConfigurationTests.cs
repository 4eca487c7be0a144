/*
 * Tests a save-and-retrieve round trip, and retrieval with the settings file missing or cut short,
 * against the real file on disk. Dispose deletes that file after each test.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Reflection;
using Xunit;

namespace EncoderComponents.Tests
{
    /// <summary>
    /// Saves and retrieves through the real settings file that m_configDataLocation names.
    /// </summary>
    public class EncoderConfigurationTests : IDisposable
    {
        /// <summary>
        /// Full path of the settings file, fixed once per test instance.
        /// </summary>
        private string m_SettingsPath;

        public EncoderConfigurationTests()
        {
            // Reads the private field from a fresh instance so the tests use the same relative
            // path as the class; if the field is renamed, GetField returns null and the
            // constructor throws.
            string l_strLocation = (string)typeof(EncoderConfiguration)
                .GetField("m_configDataLocation", BindingFlags.NonPublic | BindingFlags.Instance)
                .GetValue(new EncoderConfiguration());
            m_SettingsPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), l_strLocation);
            // Creating the directory lets the theory write its partial file; the call does nothing
            // if the directory already exists.
            Directory.CreateDirectory(Path.GetDirectoryName(m_SettingsPath));
        }

        public void Dispose()
        {
            // File.Delete does not throw when the file is already absent, as after the null case.
            File.Delete(m_SettingsPath);
        }

        /// <summary>
        /// Each saved value differs from the values the theory expects on a new instance, so a
        /// retrieve that changed nothing would fail here.
        /// </summary>
        [Fact]
        public void SavedSettingsAreRetrievedByANewInstance()
        {
            EncoderConfiguration l_objEncoderConfiguration = new EncoderConfiguration();
            l_objEncoderConfiguration.ComPort = "COM3";
            l_objEncoderConfiguration.BaudRate = 19200;
            l_objEncoderConfiguration.DataBits = 7;
            l_objEncoderConfiguration.Parity = Parity.Even;
            l_objEncoderConfiguration.Coercivity = EncoderConfiguration.Coercivities.COERCIVITY_LOW;
            l_objEncoderConfiguration.SaveSettings();

            EncoderConfiguration l_objRetrieved = new EncoderConfiguration();
            l_objRetrieved.RetrieveSettings();

            Assert.Equal("COM3", l_objRetrieved.ComPort);
            Assert.Equal(19200, l_objRetrieved.BaudRate);
            Assert.Equal(7, l_objRetrieved.DataBits);
            Assert.Equal(Parity.Even, l_objRetrieved.Parity);
            Assert.Equal(EncoderConfiguration.Coercivities.COERCIVITY_LOW, l_objRetrieved.Coercivity);
        }

        [Theory]
        [InlineData(null)]
        [InlineData("<EncoderConfiguration><ComPort>COM7</ComPort><BaudRate>")]
        public void RetrieveKeepsCurrentValuesWithoutAReadableFile(string p_strContent)
        {
            if (p_strContent == null)
            {
                File.Delete(m_SettingsPath);
            }
            else
            {
                File.WriteAllText(m_SettingsPath, p_strContent);
            }

            EncoderConfiguration l_objEncoderConfiguration = new EncoderConfiguration();
            l_objEncoderConfiguration.RetrieveSettings();

            // A failed retrieve must leave every value as the new instance held it.
            Assert.Equal("COM1", l_objEncoderConfiguration.ComPort);
            Assert.Equal(9600, l_objEncoderConfiguration.BaudRate);
            Assert.Equal(8, l_objEncoderConfiguration.DataBits);
            Assert.Equal(Parity.None, l_objEncoderConfiguration.Parity);
            Assert.Equal(EncoderConfiguration.Coercivities.COERCIVITY_HIGH, l_objEncoderConfiguration.Coercivity);
        }
    }
}
