/*
 * One FTP user as stored in the XML user list. Only the encrypted password is written to the file;
 * Password encrypts on set and decrypts on every get.
 */
using System;
using Cryptor;

namespace IISFtpManager.Model
{
    [Serializable]
    public class FtpUser 
    {
        public FtpUser()
        {

        }

        /// <summary>
        /// With initNew true, the password from CreateSimplePassword(25) is stored encrypted
        /// through the Password setter.
        /// </summary>
        public FtpUser(bool initNew)
        {
            if (initNew)
            {
                Password = PasswordHelper.CreateSimplePassword(25);
            }
        }
        public Guid ID { get; set; } = Guid.NewGuid();
        public string Name { get; set; }
        public string EncryptedPassword { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        public string Password {
            get => Cryptor.Cryptor.Decrypt(EncryptedPassword);
            set => EncryptedPassword =  Cryptor.Cryptor.Encrypt(value);
        }

        public DateTime Created { get; set; } = DateTime.Now;
        /// <summary>
        /// Not serialized, so every loaded user starts with a fresh state whose flags stay null
        /// until checked.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public FtpUserState State { get; set; } = new FtpUserState();
    }
}
