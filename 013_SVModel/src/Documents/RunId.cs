/*
 * Builds the stored id for a run document; for example, Create(42).Id gives "schdayrun:42".
 */
namespace SVModel.Documents
{
    public class RunId
    {
        #region Public Properties

        public string Id { get { return string.Format("schdayrun:{0}", _runId); } }

        #endregion

        #region Private Properties

        private readonly int _runId;
        /// <summary>
        /// The constructor is private, so Create is the only way to get an instance.
        /// </summary>
        private RunId(int runId)
        {
            _runId = runId;
        }

        #endregion

        #region Public Methods

        public static RunId Create(int runId)
        {
            return new RunId(runId);
        }

        #endregion
    }
}
