/*
 * Holds one reservation or banquet record as 26 strings. They are set once in the constructor and
 * read through get methods. Because there are no setters, an instance does not change after
 * construction. Nothing is parsed or validated: dates, counts, flags and ids stay as text, and
 * null values pass through unchanged.
 */
using System;

namespace OrderCheck.Entity
{
    class Reserves
    {
        private String Id;
        private String Created;
        private String LastChangedTerminalId;
        private String Revision;
        private String LocalRevision;
        private String SyncRevision;
        /// <summary>
        /// A field named DateTime hides the System.DateTime type for simple names in this class.
        /// Any code added here that needs the type has to write System.DateTime.
        /// </summary>
        private String DateTime;
        private String ActivityType;
        private String GuestsCount;
        private String Duration;
        private String Comment;
        private String ShouldRemind;
        private String CreatedByUserId;
        private String ModifiedByUserId;
        private String Modified;
        private String GuestComing;
        private String GuestGoOut;
        private String Status;
        private String CancelCause;
        private String OrderId;
        private String ExternalId;
        private String Number;
        private String IsBanquet;
        private String CustomerId;
        private String Phone;
        private String Email;

        /// <summary>
        /// Takes all 26 values by position, in the same order as the fields. Every parameter is a
        /// string, so swapping two arguments still compiles and stores the values in the wrong
        /// fields. The parameters share the field names, so each assignment needs "this." to reach
        /// the field.
        /// </summary>
        public Reserves(string Id, string Created, string LastChangedTerminalId, string Revision, string LocalRevision, string SyncRevision, string DateTime, string ActivityType, string GuestsCount, string Duration, string Comment, string ShouldRemind, string CreatedByUserId, string ModifiedByUserId, string Modified, string GuestComing, string GuestGoOut, string Status, string CancelCause, string OrderId, string ExternalId, string Number, string IsBanquet, string CustomerId, string Phone, string Email)
        {
            this.Id = Id;
            this.Created = Created;
            this.LastChangedTerminalId = LastChangedTerminalId;
            this.Revision = Revision;
            this.LocalRevision = LocalRevision;
            this.SyncRevision = SyncRevision;
            // Inside the constructor DateTime is the parameter, so this line copies the string
            // argument into the field.
            this.DateTime = DateTime;
            this.ActivityType = ActivityType;
            this.GuestsCount = GuestsCount;
            this.Duration = Duration;
            this.Comment = Comment;
            this.ShouldRemind = ShouldRemind;
            this.CreatedByUserId = CreatedByUserId;
            this.ModifiedByUserId = ModifiedByUserId;
            this.Modified = Modified;
            this.GuestComing = GuestComing;
            this.GuestGoOut = GuestGoOut;
            this.Status = Status;
            this.CancelCause = CancelCause;
            this.OrderId = OrderId;
            this.ExternalId = ExternalId;
            this.Number = Number;
            this.IsBanquet = IsBanquet;
            this.CustomerId = CustomerId;
            this.Phone = Phone;
            this.Email = Email;
        }

        /// <summary>
        /// Each getter returns the stored reference exactly as given, so a null passed to the
        /// constructor comes back as null.
        /// </summary>
        public String getId()
        {
            return Id;
        }

        public String getCreated()
        {
            return Created;
        }

        public String getLastChangedTerminalId()
        {
            return LastChangedTerminalId;
        }

        public String getRevision()
        {
            return Revision;
        }

        public String getLocalRevision()
        {
            return LocalRevision;
        }

        public String getSyncRevision()
        {
            return SyncRevision;
        }

        public String getDateTime()
        {
            return DateTime;
        }

        public String getActivityType()
        {
            return ActivityType;
        }

        public String getGuestsCount()
        {
            return GuestsCount;
        }

        public String getDuration()
        {
            return Duration;
        }

        public String getComment()
        {
            return Comment;
        }

        public String getShouldRemind()
        {
            return ShouldRemind;
        }

        public String getCreatedByUserId()
        {
            return CreatedByUserId;
        }

        public String getModifiedByUserId()
        {
            return ModifiedByUserId;
        }

        public String getModified()
        {
            return Modified;
        }

        public String getGuestComing()
        {
            return GuestComing;
        }

        public String getGuestGoOut()
        {
            return GuestGoOut;
        }

        public String getStatus()
        {
            return Status;
        }

        public String getCancelCause()
        {
            return CancelCause;
        }

        /// <summary>
        /// ShortReserves keeps only this value and Id.
        /// </summary>
        public String getOrderId()
        {
            return OrderId;
        }

        public String getExternalId()
        {
            return ExternalId;
        }

        public String getNumber()
        {
            return Number;
        }

        /// <summary>
        /// IsBanquet is kept as text, so checking the flag means comparing strings rather than
        /// testing a bool.
        /// </summary>
        public String getIsBanquet()
        {
            return IsBanquet;
        }

        public String getCustomerId()
        {
            return CustomerId;
        }

        public String getPhone()
        {
            return Phone;
        }

        public String getEmail()
        {
            return Email;
        }
    }
}
