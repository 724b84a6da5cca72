/*
 * Implements IPendingAction as a merge record with an id, a two-value state, a creation time and
 * JSON payload text. FromSource loads the stored fields, GetAction always returns Merge, and the
 * payload methods convert between that text and typed objects using Json.NET.
 */
using Newtonsoft.Json;
using System;

namespace SVModel.PendingAction.LogisticareActions
{
    public class ModivcareDriverMergeAction : IPendingAction
    {
        public enum MergeState
        {
            UnMerged,
            Merged
        }

        public enum MergeAction
        {
            Merge
        }

        public int Id { get; set; }
        public MergeState State { get; set; }
        public DateTime CreatedOn { get; private set; }

        public string JsonPayload { get; private set; }

        public void FromSource(int id, int svClientId, string source, string action,
            DateTime createdOn, DateTime updatedOn, string state, string jsonPayload)
        {
            Id = id;
            CreatedOn = createdOn;

            // Enum.Parse is case-sensitive and takes the member names or numeric text, but null or
            // any other name throws, so a bad stored state stops the load.
            State = (MergeState)Enum.Parse(typeof(MergeState), state);
            JsonPayload = jsonPayload;
        }

        public string GetAction()
        {
            return MergeAction.Merge.ToString();
        }

        public string GetState()
        {
            return this.State.ToString();
        }

        public string GetPayload()
        {
            return JsonPayload;
        }
        public TPayload GetPayload<TPayload>() where TPayload : class
        {
            // Null or empty text returns null and skips Json.NET.
            if (String.IsNullOrEmpty(JsonPayload))
                return default(TPayload);

            return Newtonsoft.Json.JsonConvert.DeserializeObject<TPayload>(JsonPayload);
        }

        public void SetPayload<TPayload>(TPayload payload) where TPayload : class
        {
            // Serializing null stores the text null, which GetPayload reads back as null.
            JsonPayload = Newtonsoft.Json.JsonConvert.SerializeObject(payload);
        }
    }
}
