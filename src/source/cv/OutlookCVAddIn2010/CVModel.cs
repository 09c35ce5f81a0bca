/*
 * Keeps the CV reply settings (salutation, home address, CV path and message text) as string
 * values under a per-user registry key. The constructor opens or creates that key. When the key
 * holds no values at all, it seeds and saves defaults, then reads everything back through Load, so
 * after construction the properties match what is in the registry. Save writes the properties
 * back, and nothing is persisted until it is called.
 */
namespace OutlookCVAddIn2010
{
    using Microsoft.Win32;
    
    public class CVModel
    {
        /// <summary>
        /// Shared instance, created when the type is first used; the constructor is public, so any
        /// other instance opens the same key.
        /// </summary>
        static CVModel instance = new CVModel();
        private RegistryKey model;

        public CVModel()
        {
            this.model = Registry.CurrentUser.CreateSubKey("Software\\Microsoft\\Office\\Outlook\\AddIns\\OutlookCVAddIn2010\\Model");

            // Only a key with zero values gets defaults; a key holding some but not all values
            // keeps its gaps, which Load turns into null.
            if (this.model.ValueCount == 0)
            {
                this.Salutation = "Hello";
                this.HomeEmailAddress = "yourname@mail.example";
                this.PathToCV = @"c:\yourCV.doc";
                this.Message = "Thanks for your email. I am currently contracting at SomeCo in London and I am next available in mid-February 2011.\n\nHere is an updated CV. Look forward to hearing from you again nearer the time.\n\nRegards\n\nJohn Contractor\n01234 567890";
                this.Save();
            }
            this.Load();
        }

        public void Load()
        {
            // A missing value, or one stored as a non-string kind, reads back as null because of
            // the as cast.
            this.Salutation = this.model.GetValue("Salutation") as string;
            this.HomeEmailAddress = this.model.GetValue("HomeEmailAddress") as string;
            this.PathToCV = this.model.GetValue("PathToCV") as string;
            this.Message = this.model.GetValue("Message") as string;
        }

        public void Save()
        {
            // RegistryKey.SetValue rejects a null value, so every property must be non-null before
            // calling Save.
            this.model.SetValue("Message", this.Message, RegistryValueKind.String);
            this.model.SetValue("PathToCV", this.PathToCV, RegistryValueKind.String);
            this.model.SetValue("Salutation", this.Salutation, RegistryValueKind.String);
            this.model.SetValue("HomeEmailAddress", this.HomeEmailAddress, RegistryValueKind.String);
        }

        public static CVModel Instance
        {
            get
            {
                return instance;
            }
        }

        public string HomeEmailAddress
        {
            get;
            set;
        }

        public string Salutation
        {
            get;
            set;
        }

        public string Message
        {
            get;
            set;
        }

        public string PathToCV
        {
            get;
            set;
        }

    }

}
