/*
 * Describes a stored pending action that is filled through FromSource and read back as its action,
 * its state, and a raw or typed JSON payload.
 */
using System;

namespace SVModel.PendingAction
{
    public interface IPendingAction
    {
        int Id { get; set; }
        string GetAction();
        string GetState();
        string GetPayload();
        TPayload GetPayload<TPayload>() where TPayload : class;
        void FromSource(int id, int svClientId, string source, string action, DateTime createdOn, DateTime updatedOn, string state, string jsonPayload);
    }
}
