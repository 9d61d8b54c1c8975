/*
 * Encodes and decodes text with an RC4-style byte stream cipher, so one call both encrypts and
 * decrypts. DeEnCodeText first runs Init, which stretches and mixes the password into the key
 * array K and shuffles the state array S with it. It then advances S further and XORs buffer
 * positions 0 to 255 with bytes drawn from S. Both arrays are instance state that each call
 * rebuilds, so one instance must not serve two calls at once. Text becomes bytes through code page
 * 1252, or the system default encoding if that page is unavailable.
 */
using System;
using System.Text;

namespace Phalanx
{
    internal class CipherGC1
    {
        private byte[] S = new byte[256];
        private byte[] K = new byte[256];

        public CipherGC1()
        {
        }

        private void Init(string sPassword)
        {

            byte x;
            int lPwd = sPassword.Length;
            // The password is repeated until the text is at least 256 characters long and then cut
            // to exactly 256. For example, "abc" grows to 258 characters and is trimmed to 256.
            string sTemp = Fnc.StrLeft(sPassword, 256);
            while (sTemp.Length <= 255)
            {
                sTemp = sTemp + sPassword;
            }
            sTemp = Fnc.StrLeft(sTemp, 256);

            Encoding Enc1252;
            try
            {
                Enc1252 = Encoding.GetEncoding(1252);
            }
            catch
            {
                Enc1252 = Encoding.Default;
            }
            byte[] buffer = Enc1252.GetBytes(sTemp);
            for (int loopIndex = 0; loopIndex <= 255; loopIndex++)
            {
                // This pairs each byte with its mirror byte, so index 0 pairs with 255. Bytes are
                // changed in place, so from index 128 on the mirror byte has already been mixed.
                // The XOR of two bytes is below 256, so the % 256 leaves it unchanged.
                x = System.Convert.ToByte((buffer[loopIndex] ^ buffer[255 - loopIndex]) % 256);

                // The product is reduced mod 256 because Convert.ToByte throws on values above
                // 255.
                buffer[loopIndex] = System.Convert.ToByte(buffer[loopIndex] ^ ((x * loopIndex) % 256));
            }
            // K cycles through only the first lPwd mixed bytes. With a 3-character password, K is
            // b0,b1,b2,b0,b1,... A password of 256 characters or more never wraps, so K copies the
            // whole buffer.
            int initat = -1;
            for (int loopIndex = 0; loopIndex <= 255; loopIndex++)
            {
                initat++;
                if (initat >= lPwd)
                {
                    initat = 0;
                }
                             
                this.K[loopIndex] = buffer[initat];
            }

            for (int loopIndex = 0; loopIndex <= 255; loopIndex++)
            {
                this.S[loopIndex] = System.Convert.ToByte(loopIndex);
            }
            
            // initial KEY
            int temp = 0;
            byte temp2;
            // This is the key schedule: each step moves the running index by S and K and swaps the
            // two entries, so S stays a permutation of 0 to 255.
            for (int loopIndex = 0; loopIndex <= 255; loopIndex++)
            {
                temp = (temp + this.S[loopIndex] + this.K[loopIndex]) % 256;
                temp2 = this.S[loopIndex];                                               //Swap S[loopIndex] With S[temp] 
                this.S[loopIndex] = this.S[temp];
                this.S[temp] = temp2;
            }
        }

        public string DeEnCodeText(string sText, string sPassword)
        {
            // we have to initialize the vectors first
            this.Init(sPassword);
            Encoding Enc1252;
            try
            {
                Enc1252 = Encoding.GetEncoding(1252);
            }
            catch
            {
                Enc1252 = Encoding.Default;
            }
            byte[] buffer = Enc1252.GetBytes(sText);

            byte temp, z;
            int i = 0, j = 0;

            // These 256 rounds move S forward before any byte is used, so the first stream bytes
            // are not applied to the text.
            for (int z2 = 0; z2 <= 255; z2++)
            {
                i = (i + 1) % 256;
                j = (j + this.S[i]) % 256;
                temp = this.S[i];                                        //Swap S[i] with S[j] 
                this.S[i] = this.S[j];
                this.S[j] = temp;
            }

            for (int z1 = 1; z1 <= 256; z1++)
            {
                i = (i + 1) % 256;
                j = (j + this.S[i]) % 256;
                temp = this.S[i];                                        //Swap S[i] With S[j] 
                this.S[i] = this.S[j];
                this.S[j] = temp;
                // The output index adds the position counter z1 to S[i]+S[j]. At z1 = 256 that
                // term adds 0.
                z = this.S[(this.S[i] + this.S[j] + (z1 % 256)) % 256];  // Encrypt Data
                buffer[z1 - 1] = System.Convert.ToByte(buffer[z1 - 1] ^ z);
            }

            // Because XOR with the same stream undoes itself, passing this output back in with the
            // same password restores the original bytes.
            return Enc1252.GetString(buffer);
        }
    }
}
