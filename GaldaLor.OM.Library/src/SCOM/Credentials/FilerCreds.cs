/*
 * Packs a filer's connection details into one encrypted Base64 token and parses such a token back.
 * The details are the filer name, user id, password, domain, HTTPS flag and a format version.
 * ToString joins the fields with SEPARATOR between two random ten-letter strings and encrypts the
 * text with DES, using a key derived from KEYSEED by XORString. The string constructor reverses
 * these steps. Both directions must share the separator, the field order and the key derivation,
 * or tokens made by one will not parse in the other. Errors in either direction are caught and
 * logged, leaving defaults or an empty token.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.IO;
using GaldaLor.OM.Library.Logger;
using System.Text.RegularExpressions;
using log4net;
using System.Reflection;
namespace GaldaLor.OM.Server.Utility.Credentials
{
    public class FilerCreds
    {
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Written between every field by ToString and used by the string constructor to split the
        /// text back apart, so both sides must keep the same value.
        /// </summary>
        private readonly string SEPARATOR = ":GALDALOR:";        
        /// <summary>
        /// Never used as a key directly: both Encrypt and Decrypt receive XORString of these
        /// characters.
        /// </summary>
        readonly char[] KEYSEED = new char[] { 'C', 'H', 'A', 'N', 'G', 'E', 'M', 'E' };

        string filerName;
        string userid;
        string password;
        string domain;
        bool requireHttps;
        /// <summary>
        /// Written as the first field of the token and read back from it. The default constructor
        /// leaves it at 0.
        /// </summary>
        int version;

        public string FilerName
        {
            get 
            {
                // Null is reported as empty. IsFilerNameAndUserIdNotEmpty reads the fields
                // directly and treats null and empty the same way.
                return filerName == null ? "" : filerName;
            }
            set
            {
                this.filerName = value;
            }
        }

        public string Userid
        {
            get
            {
                return userid == null ? "" : userid;
            }
            set
            {
                this.userid = value;
            }
        }

        public string Password
        {
            get
            {
                return password == null ? "" : password;
            }
            set
            {
                this.password = value;
            }
        }

        public string Domain
        {
            get
            {
                return domain == null ? "" : domain;
            }
            set
            {
                this.domain = value;
            }
        }

        public bool RequireHttps
        {
            get
            {
                return this.requireHttps;
            }
            set 
            {
                this.requireHttps = value;
            }
        }

        public FilerCreds()
        {
            LoggerUtils.InitializeLog4Net("");
            
        }

        //for the rule provider param passing
        public FilerCreds(string filerName, string userid, string password, string domain, bool requireHttps)
        {
            this.version = 1;
            this.filerName = filerName;
            this.userid = userid;
            this.password = password;
            this.domain = domain;
            this.requireHttps = requireHttps;
        }

        //to build or rebuild
        public FilerCreds(string encryptedCreds)
        {
            // The defaults are set first, so an unreadable or short token still leaves a usable
            // object with empty fields and HTTPS required.
            this.version = 1;
            this.filerName = "";
            this.userid = "";
            this.password = "";
            this.domain = "";
            this.requireHttps = true;

            try
            {
                string decrypted = Decrypt(encryptedCreds, XORString(new String(KEYSEED)));
                Regex r = new Regex(SEPARATOR);
                string[] elements = r.Split(decrypted);
                // A well-formed token splits into 8 parts: a random prefix, version, filer name,
                // user id, password, domain, HTTPS flag and a random suffix. Anything shorter is
                // ignored without logging.
                if (elements.Length < 8)
                {
                    return;
                }
                // Fields are assigned in order. If bool.Parse fails on the flag, the values
                // already read are kept and the flag stays true.
                this.version = int.Parse(elements[1]);
                this.filerName = elements[2];
                this.userid = elements[3];
                this.password = elements[4];
                this.domain = elements[5];
                this.requireHttps = bool.Parse(elements[6]);
            }
            catch (Exception e)
            {
                // Catches everything, including bad Base64, a failed decryption and a bad number
                // or flag, so this constructor never throws.
                logger.Error("Failed to decrypt credentials", e);
            }
        }
        
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();

            // Random padding around the fields, so equal credentials still give different tokens.
            // The parser skips it as parts 0 and 7.
            sb.Append(this.RandomString(10, false));
            sb.Append(this.SEPARATOR).Append(this.version.ToString());
            sb.Append(this.SEPARATOR).Append(this.filerName);
            sb.Append(this.SEPARATOR).Append(this.userid);
            sb.Append(this.SEPARATOR).Append(this.password);
            sb.Append(this.SEPARATOR).Append(this.domain);
            sb.Append(this.SEPARATOR).Append(this.requireHttps.ToString());
            sb.Append(this.SEPARATOR);
            sb.Append(this.RandomString(10, false));

            try
            {
                string token = Encrypt(sb.ToString(), XORString(new String(KEYSEED)));
                // Clears the builder, fills it with 250 digit characters and clears it again
                // before returning. The token was already computed and does not depend on these
                // steps.
                sb.Length = 0;

                sb.Append("01234567890123456789012345678901234567890123456789");
                sb.Append("01234567890123456789012345678901234567890123456789");
                sb.Append("01234567890123456789012345678901234567890123456789");
                sb.Append("01234567890123456789012345678901234567890123456789");
                sb.Append("01234567890123456789012345678901234567890123456789");
                sb.Length = 0;

                return token;
            }
            catch (Exception e)
            {
                logger.Error("Failed to encrypt credentials", e);
                // On any encryption failure the caller gets an empty string, not an exception.
                return "";
            }

        }

        public bool IsFilerNameAndUserIdNotEmpty()
        {
            return !String.IsNullOrEmpty(this.filerName) && !String.IsNullOrEmpty(this.userid);
        }

        #region encryption code

        /// <summary>
        /// XORs each ASCII byte with its 1-based position: a three-byte input is combined with 1, 2
        /// and 3. The counter is a byte, so position 256 uses 0 again. Characters outside ASCII are
        /// turned into '?' before the XOR.
        /// </summary>
        private string XORString(string inputString)
        {
            ASCIIEncoding ascii = new ASCIIEncoding();
            byte[] bytearray = ascii.GetBytes(inputString);

            byte xorValue = 0;
            //leverage overflow
            for (int i = 0; i < bytearray.Length; i++)
            {
                bytearray[i] = (byte)(bytearray[i] ^ ++xorValue);
            }

            return ascii.GetString(bytearray);
        }

        private string RandomString(int size, bool lowerCase)
        {
            StringBuilder builder = new StringBuilder();
            byte[] data = new byte[4];
            char ch;

            using (RandomNumberGenerator random = RandomNumberGenerator.Create())
            {
                for (int i = 0; i < size; i++)
                {
                    random.GetBytes(data);
                    // Maps four random bytes to 'A' through 'Z' with 65 plus the value mod 26. For
                    // example, 27 gives 27 % 26 = 1, which is 66, 'B'.
                    ch = Convert.ToChar(65 + (int)(BitConverter.ToUInt32(data, 0) % 26));
                    builder.Append(ch);
                }
            }

            if (lowerCase)
            {
                return builder.ToString().ToLower();
            }

            return builder.ToString();
        }

        private string Encrypt(string originalString, string key)
        {
            if (String.IsNullOrEmpty(originalString))
            {
                // ToString always passes padded text, so this only fires for direct misuse. The
                // message text is passed as the parameter name.
                throw new ArgumentNullException("The string which needs to be encrypted can not be null.");
            }

            ASCIIEncoding ascii = new ASCIIEncoding();

            DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider();
            MemoryStream memoryStream = new MemoryStream();
            // The same ASCII bytes serve as both the DES key and the IV. DES needs 8 bytes, so the
            // key string must encode to exactly 8 ASCII bytes.
            CryptoStream cryptoStream = new CryptoStream(memoryStream, cryptoProvider.CreateEncryptor(ascii.GetBytes(key), ascii.GetBytes(key)), CryptoStreamMode.Write);
            StreamWriter writer = new StreamWriter(cryptoStream);

            writer.Write(originalString);

            writer.Flush();
            // FlushFinalBlock writes the last padded block. Without it the ciphertext would be
            // truncated and could not be decrypted.
            cryptoStream.FlushFinalBlock();
            writer.Flush();

            // GetBuffer can be longer than the data written, so only the first Length bytes are
            // encoded.
            return Convert.ToBase64String(memoryStream.GetBuffer(), 0, (int)memoryStream.Length);
        }

        public static string Decrypt(string cryptedString, string key)
        {
            if (String.IsNullOrEmpty(cryptedString))
            {
                throw new ArgumentNullException("The string which needs to be decrypted can not be null.");
            }

            ASCIIEncoding ascii = new ASCIIEncoding();

            DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider();
            // Invalid Base64 throws FormatException here. A wrong key or corrupt data fails while
            // reading, in ReadToEnd.
            MemoryStream memoryStream = new MemoryStream(Convert.FromBase64String(cryptedString));
            CryptoStream cryptoStream = new CryptoStream(memoryStream, cryptoProvider.CreateDecryptor(ascii.GetBytes(key), ascii.GetBytes(key)), CryptoStreamMode.Read);
            StreamReader reader = new StreamReader(cryptoStream);

            return reader.ReadToEnd();
        }
        #endregion
    }
}
