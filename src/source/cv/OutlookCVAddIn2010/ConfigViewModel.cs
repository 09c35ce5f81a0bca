/*
 * Exposes the four stock-reply settings of the shared CVModel instance for binding. Each setter
 * writes the value into the model and calls Save at once, so a CVModel created afterwards, and the
 * next reply built by SendViewModel, see the change.
 */
namespace OutlookCVAddIn2010
{
    /// <summary>
    /// The stock reply's settings; each change is saved to the registry.
    /// </summary>
    public class ConfigViewModel
    {
        /// <summary>
        /// This is the same instance SendViewModel reads, so an edit here shapes the next reply
        /// without any further step.
        /// </summary>
        private readonly CVModel model = CVModel.Instance;

        public string Salutation
        {
            get { return this.model.Salutation; }
            set { this.model.Salutation = value; this.model.Save(); }
        }

        public string HomeEmailAddress
        {
            get { return this.model.HomeEmailAddress; }
            set { this.model.HomeEmailAddress = value; this.model.Save(); }
        }

        public string PathToCV
        {
            get { return this.model.PathToCV; }
            set { this.model.PathToCV = value; this.model.Save(); }
        }

        public string Message
        {
            get { return this.model.Message; }
            set { this.model.Message = value; this.model.Save(); }
        }
    }
}
