namespace SVModel
{
    /// <summary>
    /// Values shared by the model's callers.
    /// </summary>
    public static class SVConstantModel
    {
        /// <summary>
        /// The id of a record the service has not assigned one to yet.
        /// </summary>
        public const int UNASSIGNED_INT = -1;
    }
}
