using System;
using System.Text;
using System.IO;

namespace Phalanx
{
    internal class CyreriaLic
    {
        private string sMainKey10;

        public CyreriaLic()
        {
            this.sMainKey10 = "LICENSE_KEY_PLACEHOLDER";
        }

        public string CheckLicense(string sApplicationName, string sLicFilePath)
        {
            string sLicFile = Fnc.GetFirstLicenseFile(sLicFilePath);

            if (sLicFile == "")
            {
                return "";
            }

            Encoding Enc1252;
            try
            {
                Enc1252 = Encoding.GetEncoding(1252);
            }
            catch
            {
                Enc1252 = Encoding.Default;
            }

            string sLicContent = Fnc.LoadTextFile(sLicFile, Enc1252);
            if (sLicContent == "")
            {
                return "";
            }

            string s1 = Fnc.StrPart(sLicContent, "\r\n", 1, StringSplitOptions.None);
            // The header check covers 20 characters, including the trailing space after the fixed
            // text.
            if (Fnc.StrLeft(s1, 20) != "Cyreria License File ")
            {
                return "";
            }
            s1 = Fnc.StrMid(s1, 20).Trim();
            string s2 = Fnc.StrPart(sLicContent, "\r\n", 2, StringSplitOptions.None);
            if (s2 != sApplicationName)
            {
                return "";
            }
            string sContentFrame = Fnc.StrPart(sLicContent, "\r\n", 3, StringSplitOptions.None);
            string sRealName = Fnc.StrPart(sLicContent, "\r\n", 4, StringSplitOptions.None);
            string sFakeName = Fnc.StrPart(sLicContent, "\r\n", 5, StringSplitOptions.None);
            string sNoFakeTil = Fnc.StrPart(sLicContent, "\r\n", 6, StringSplitOptions.None);
            string sRealPassword = Fnc.StrPart(sLicContent, "\r\n", 7, StringSplitOptions.None);
            string sEncrypted = Fnc.HexStrToStr(Fnc.StrPart(sLicContent, "\r\n", 8, StringSplitOptions.None).Trim());

            CipherGC1 Encryptor = new CipherGC1();
            // The key joins three parts, so the check fails if the application name or the
            // password line differs from the ones used to build the file.
            string sDecrypted = Encryptor.DeEnCodeText(
                sEncrypted, this.sMainKey10 + sApplicationName + sRealPassword);

            // A SHA-1 digest is 20 bytes, which is 40 hex characters. Twenty decrypted characters
            // turned into hex give a string of the same length to compare.
            string sCheckHash = Fnc.StrToHexStr(Fnc.StrLeft(sDecrypted, 20)).ToUpper();

            string sExpectedLicContent = sContentFrame + "\r\n";
            sExpectedLicContent += sRealName + "\r\n";
            sExpectedLicContent += sFakeName + "\r\n";
            sExpectedLicContent += sNoFakeTil + "\r\n";
            sExpectedLicContent += sRealPassword;

            string sExpectedLicFileContent = s2 + "\r\n" + sExpectedLicContent;
            string sExpectedLicFileHash = Fnc.SHA1String(sExpectedLicFileContent).ToUpper();

            if (sExpectedLicFileHash == sCheckHash)
            {
                return sExpectedLicContent;
            }
            else
            {
                return "";
            }
        }
    }
}
