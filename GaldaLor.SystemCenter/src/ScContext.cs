/*
 * Keeps a bag of ScKeyValue entries, matched by key without regard to case, that can travel
 * through WCF and XML serialization. Lookups scan the entry list in order and use the first match.
 * One indexer keys on name alone and exchanges whole entries; the other keys on name and type and
 * exchanges only value strings. Both setters update a match in place or append a new entry.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace GaldaLor.SystemCenter
{
	// decorate with "data contract" so that WCF knows it can be sent over the wire
	[DataContract]
	public class ScContext : IScContext, ICloneable
	{
		// this member is tagged with "data member" so that WCF knows it can be serialized (like a field serializer)
		[XmlIgnore]
		[DataMember]
		protected ScKeyValueCollection context = new ScKeyValueCollection();

		public ScContext()
		{
		}

        /// <summary>
        /// Returns the first entry whose key matches without regard to case, or null when nothing
        /// matches or the collection is missing.
        /// </summary>
        public virtual ScKeyValue this[String key]
        {
            get
            {
                if ((this.context == null) || (this.context.Data == null))
                {
                   return null;
                }

                foreach (ScKeyValue kvp in this.context.Data)
                {
                    if (kvp.Key.ToLower() == key.ToLower())
                    {
                        return kvp;
                    }
                }

                return null;
            }
            // Updates the Value and Type of the first matching entry in place and keeps the
            // existing Key spelling; if the collection or its list is null, the assignment is
            // dropped without notice.
            set
            {
                if ((this.context == null) || (this.context.Data == null))
                {
                    return;
                }

                foreach (ScKeyValue kvp in this.context.Data)
                {
                    if (kvp.Key.ToLower() == key.ToLower())
                    {
                        kvp.Value = value.Value;
                        kvp.Type = value.Type;
                        return;
                    }
                }

                // With no match, a new entry built from value is appended, so its key is value's
                // own Key rather than the index argument.
                ScKeyValue kv = new ScKeyValue(value);
                this.context.Data.Add(kv);
            }
        }

        /// <summary>
        /// Writes one line per entry in list order, giving Type, Value and KEY, each line ending
        /// with a newline.
        /// </summary>
        public override string ToString()
        {
            String strOutput = "";

            foreach (ScKeyValue kvp in this.context.Data)
            {
                strOutput += "Type: " + kvp.Type + "   Value: " + kvp.Value + " KEY: " + kvp.Key + "\n";
            }

            return strOutput;
        }

        /// <summary>
        /// XmlSerializer writes this property as the metadata element, while the field itself is
        /// marked XmlIgnore.
        /// </summary>
        [XmlElement("metadata")]
        public ScKeyValueCollection Context
        {
            get { return this.context; }
            set { this.context = value; }
        }

        /// <summary>
        /// Matches key and type both without regard to case, and returns string.Empty rather than
        /// null when nothing matches.
        /// </summary>
        public virtual String this[String key, String type]
		{
			get
			{
				if ((context == null) || (context.Data == null))
				{
					return string.Empty;
				}

				foreach (ScKeyValue kvp in context.Data)
				{
					if ((kvp.Key.ToLower() == key.ToLower()) && 
						(kvp.Type.ToLower() == type.ToLower()))
					{
						return kvp.Value;
					}
				}

				return string.Empty;
			}
			set
			{
				if ((context == null) || (context.Data == null))
				{
					return;
				}

				foreach (ScKeyValue kvp in context.Data)
				{
					if ((kvp.Key.ToLower() == key.ToLower()) && 
						(kvp.Type.ToLower() == type.ToLower()))
					{
						kvp.Value = value;
						return;
					}
				}

				// With no key-and-type match a new entry is appended, so setting ["a","int"] when
				// "a" exists only as str adds a second "a" entry instead of replacing the first.
				ScKeyValue kv = new ScKeyValue(key, value, type);
				context.Data.Add(kv);
			}
		}

        /// <summary>
        /// Builds a new context and appends, in the same order, a new ScKeyValue built from each
        /// original entry; the clone has its own collection, so adding entries to it leaves this
        /// context unchanged.
        /// </summary>
        public Object Clone()
        {
            ScContext ctx = new ScContext();

            foreach (ScKeyValue c in context.Data)
            {
                ctx.context.Data.Add(new ScKeyValue(c));
            }
            return ctx;
        }

    }
}
