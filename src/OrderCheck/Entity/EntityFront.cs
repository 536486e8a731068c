/*
 * Holds one record read from a stored queue or entity table: its id, its type, its XML body and a
 * flag that says whether that XML passed validation.
 */
namespace OrderCheck.Entity
{
    class EntityFront
    {
        private string Id;
        private string Type;
        private string Xml;
        private bool CorrectXml;
        public EntityFront(string id, string type, string xml, bool correctXml)
        {
            Id = id;
            Type = type;
            Xml = xml;
            CorrectXml = correctXml;
        }
        public string getId()
        {
            return Id;
        }
        public string getType()
        {
            return Type;
        }
        public string getXml()
        {
            return Xml;
        }
        public void setXml(string xml)
        {
            Xml = xml;
        }
        public bool getCorrectXml()
        {
            return CorrectXml;
        }
        /// <summary>
        /// The only way the flag can change after construction is down to false. No method sets it
        /// back to true, so once a record is marked invalid it stays that way.
        /// </summary>
        public void setFalseCorrectXml()
        {
            CorrectXml = false;
        }
    }    
}
