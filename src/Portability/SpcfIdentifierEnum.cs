namespace Intuit.Jalrato.Foundations.Portability
{
    /// <summary>
    /// Base of the enumerations whose values are shared instances carrying a numeric id.
    /// </summary>
    public abstract class SpcfIdentifierEnum
    {
        private int mId;

        protected SpcfIdentifierEnum(int id)
        {
            mId = id;
        }

        public virtual int Id
        {
            get { return mId; }
        }
    }
}
