/*
 * Wraps a Facebook.Unity result as IFBResultInfo, passing through its raw result and error and
 * setting a failure reason once at construction.
 */
namespace ValleRia.Social
{
    /// <summary>
    /// Implements IFBResultInfo on top of a Facebook.Unity result.
    /// </summary>
    public class FBResultWrapper : IFBResultInfo
    {
        #region attributes

        private Facebook.Unity.IResult m_result;
        private FailureReason m_failureReason;

        #endregion

        #region constructor

        public FBResultWrapper(Facebook.Unity.IResult _result)
        {
            m_result = _result;
            // A null or empty Error counts as NoError and any other text as Failed; the public
            // setter can replace this later.
            if (string.IsNullOrEmpty(_result.Error))
            {
                m_failureReason = FailureReason.NoError;
            }
            else
            {
                m_failureReason = FailureReason.Failed;
            }
        }

        #endregion

        #region IFBResultInfo

        public string Data
        {
            get { return m_result.RawResult; }
        }

        public string Error
        {
            get { return m_result.Error; }
        }

        public FailureReason FailureReason
        {
            get { return m_failureReason; }
            set { m_failureReason = value; }
        }

        #endregion

        public override string ToString()
        {
            // Shows all three exposed values, for logging.
            return string.Format("[FBResultWrapper: Data={0}, Error={1}, FailureReason={2}]", Data, Error, FailureReason);
        }
    }
}
