using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace ForexCopyTrading.Tests
{
    public class LicenceTests
    {
        static readonly string ThisMachineKey = "REG_KEY_PLACEHOLDER" + Environment.MachineName;

        static string StartProgram()
        {
            // Main is reached through reflection with NonPublic and Static and is invoked with no
            // arguments, and Ui.Shown's timer closes each window it opens.
            return string.Join(",", Ui.Shown(() => typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null)));
        }

        [Fact]
        public void StartWithoutAValidRegistrationOpensTheRegistrationWindow()
        {
            File.Delete(Application.StartupPath + "\\reg.dat");
            Assert.Equal("LicenceRegister", StartProgram());

            // The value is encrypted under a key that ends in another machine's name, as it would
            // be in a reg.dat copied from elsewhere.
            RegData copied = new RegData { RegEmail = "a@b.c", RegCode = "CODE-1", RegEncryptVal = RegData.Encrypt("CODE-1", "REG_KEY_PLACEHOLDERother-pc") };
            copied.Save(Program.RegDataFileName);
            Assert.Equal("LicenceRegister", StartProgram());

            // Decrypted under this machine's key, the code still goes to the licence server, whose
            // stand-in refuses it.
            copied.RegEncryptVal = RegData.Encrypt("CODE-1", ThisMachineKey);
            copied.Save(Program.RegDataFileName);
            Assert.Equal("LicenceRegister", StartProgram());
            File.Delete(Program.RegDataFileName);
        }

        [Fact]
        public void RegDatWrittenOnThisMachineDecryptsToItsCodeAndUnderAnotherKeyDoesNot()
        {
            string path = Path.GetTempFileName();
            new RegData { RegEmail = "a@b.c", RegCode = "CODE-1", RegEncryptVal = RegData.Encrypt("CODE-1", ThisMachineKey) }.Save(path);
            RegData loaded = RegData.Load(path);
            Assert.Equal("CODE-1", RegData.Decrypt(loaded.RegEncryptVal, ThisMachineKey));
            // NotEqual rather than Equal to "": a wrong key usually fails the padding check and
            // gives "", but by chance it can pass that check and give other text.
            Assert.NotEqual("CODE-1", RegData.Decrypt(loaded.RegEncryptVal, "REG_KEY_PLACEHOLDERother-pc"));
            Assert.Equal("", RegData.Decrypt("not base64!", ThisMachineKey));
            Assert.Equal("", RegData.Load(path + ".missing").RegCode);
        }

        [Fact]
        public void RegisterAsksForBothFieldsAndShowsTheRefusalWithoutWritingRegDat()
        {
            // The field is static, so pointing it at a temp file here also holds for any test that
            // runs after this one.
            Program.RegDataFileName = Path.Combine(Path.GetTempPath(), "reg-test.dat");
            File.Delete(Program.RegDataFileName);
            LicenceRegister window = new LicenceRegister();
            window.Show();
            Ui.Find<TextBox>(window, "txtEmail").Text = "a@b.c";
            Button register = Ui.Find<Button>(window, "btnRegister");
            Assert.Equal(new[] { "Please enter your email and registration code" }, Ui.Shown(register.PerformClick));

            Ui.Find<TextBox>(window, "txtCode").Text = "CODE-1";
            Assert.Equal(new[] { "Registration refused: the email or code is not valid" }, Ui.Shown(register.PerformClick));
            Assert.False(File.Exists(Program.RegDataFileName));
            window.Close();
        }
    }
}
