/*
 * ScObject is a named, typed node with an id, a host, an opaque data holder, a parent link and a
 * list of children. Protected fields carry the data contract, while the Name, Type, Id, Host and
 * Children properties carry the XML form, with each child written as an smobject element. Equality
 * and hashing go by name ignoring case, but Exists and Compare match list items by id and type.
 * Clone copies the child tree recursively but keeps the same parent and data holder references.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace GaldaLor.SystemCenter
{
    [DataContract]
    public class ScObject : IScObject, IEquatable<ScObject>, ICloneable
    {
        public ScObject()
        {
            m_strName = string.Empty;
            m_strType = string.Empty;
        }
        /// <summary>
        /// Arguments are stored as given, so a null name is kept and later makes Equals throw.
        /// </summary>
        public ScObject(string strName, string strType)
        {
            Name = strName;
            Type = strType;
        }

        // IScObject interfaces

        [DataMember]
        [XmlIgnore]
        protected string m_Id;

        [XmlIgnore]
        [DataMember]
        protected ScObject m_Parent;

        [DataMember]
        [XmlIgnore]
        protected object m_dataholder = null;

        [DataMember]
        [XmlIgnore]
        protected string m_strName = string.Empty;
        [XmlIgnore]
        [DataMember]
        protected string m_strType = string.Empty;
        [XmlIgnore]
        [DataMember]
        protected List<ScObject> m_ChildObjects = new List<ScObject>();
        [XmlIgnore]
        [DataMember]
        protected string m_strHost = string.Empty;

        #region Properties

        [XmlElement("name")]
        public string Name
        {
            get { return m_strName; }
            set { m_strName = value; }
        }
        [XmlElement("type")]
        public string Type
        {
            get { return m_strType; }
            set { m_strType = value; }
        }
        [XmlElement("id")]
        public string Id
        {
            get
            {
                return m_Id;
            }
            set
            {
                m_Id = value;
            }
        }

        [XmlElement("host")]
        public string Host
        {
            get { return m_strHost; }
            set { m_strHost = value; }
        }

        /// <summary>
        /// The getter builds a new list on each read, so adding to it leaves this object unchanged.
        /// The setter appends ScObject items to the existing children without clearing them, and
        /// ignores null input and other IScObject types.
        /// </summary>
        [XmlIgnore]
        public List<IScObject> ChildObjects
        {
            get
            {
                List<IScObject> listObjects = new List<IScObject>();
                if (m_ChildObjects == null)
                    return listObjects;

                foreach (ScObject obj in m_ChildObjects)
                {
                    listObjects.Add(obj as ScObject);
                }

                return listObjects;
            }
            set
            {
                if (value == null)
                    return;

                foreach (var childobject in value)
                {
                    if (childobject is ScObject)
                    {
                        m_ChildObjects.Add((childobject as ScObject));
                    }
                }
            }
        }

        /// <summary>
        /// Returns the live list itself; XmlElement on a list writes each child as a repeated
        /// smobject element with no wrapping element.
        /// </summary>
        [XmlElement("smobject")]
        public List<ScObject> Children
        {
            get
            {
                return m_ChildObjects;
            }
            set
            {
                m_ChildObjects = value;
            }
        }
        [XmlIgnore]
        public IScObject Parent
        {
            get
            {
                return m_Parent as IScObject;
            }
            // A value that is not an ScObject is stored as null.
            set
            {
                m_Parent = value as ScObject;
            }
        }

        [XmlIgnore]
        public ScObject ParentScObject
        {
            get
            {
                return m_Parent as ScObject;
            }
            set
            {
                m_Parent = value;
            }
        }

        [XmlIgnore]
        public object Dataholder
        {
            get { return m_dataholder; }
            set { m_dataholder = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Makes copy of current object.
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // Always builds a plain ScObject, so cloning a subclass such as ScLunSize keeps only
            // the base fields. Each child clone is reparented to the new object, and if a step
            // throws, the partly filled clone is returned.
            ScObject cloneObject = new ScObject();
            object returnObject;
            try
            {
                cloneObject.Name = Name;
                cloneObject.Type = Type;
                cloneObject.Id = Id;
                cloneObject.m_Parent = m_Parent;
                cloneObject.Host = Host;
                cloneObject.Dataholder = Dataholder;

                if (m_ChildObjects != null)
                {
                    foreach (ScObject childobj in m_ChildObjects)
                    {
                        ScObject childClone = childobj.Clone() as ScObject;
                        childClone.m_Parent = cloneObject;
                        cloneObject.m_ChildObjects.Add(childClone);
                    }
                }
                returnObject = cloneObject;
            }
            catch (Exception)
            {
                returnObject = cloneObject;
            }
            catch
            {
                returnObject = cloneObject;
            }

            return returnObject;
        }

        /// <summary>
        /// Two objects are equal when their names match ignoring case, whatever their id, type or
        /// host, and a null Name on either side throws NullReferenceException. Lookups through
        /// EqualityComparer&lt;ScObject&gt;.Default reach this method via IEquatable;
        /// Equals(object) is not overridden.
        /// </summary>
        public bool Equals(ScObject comparableObject)
        {
            // If parameter is null, return false.
            if (Object.ReferenceEquals(comparableObject, null))
            {
                return false;
            }

            // Optimization for a common success case.
            if (Object.ReferenceEquals(this, comparableObject))
            {
                return true;
            }

            // Return true if the fields match.
            if (comparableObject.Name.ToLower().Equals(this.Name.ToLower()))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Hashes the name case-insensitively, as Equals compares it.
        /// </summary>
        public override int GetHashCode()
        {
            // A null Name hashes to 0, and ToLower keeps the hash equal for names that Equals
            // treats as the same.
            return this.Name == null ? 0 : this.Name.ToLower().GetHashCode();
        }

        /// <summary>
        /// Gives name[type], so vm1 and vm give vm1[vm]; null fields format as empty text.
        /// </summary>
        public string GetDescription()
        {
            try
            {
                string fullName = string.Format("{0}[{1}]", m_strName, m_strType);
                return fullName;
            }
            catch (Exception)
            {
                return string.Empty;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Matches by Id and Type ignoring case, not by Name. A null list, object, item, Id or Type
        /// ends in false, either through the checks or through the catch.
        /// </summary>
        public static bool Exists(List<ScObject> lstObjs, ScObject obj)
        {
            try
            {
                if ((lstObjs == null) || (obj == null))
                { return false; }

                foreach (ScObject item in lstObjs)
                {
                    if ((item.Id.ToLower() == obj.Id.ToLower()) && (item.Type.ToLower() == obj.Type.ToLower()))
                        return true;
                }

                return false;
            }
            catch (Exception)
            {
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Both null or both empty give true; exactly one null or empty gives false, sometimes
        /// through a Count on null that the catch turns into false. Otherwise the result is true
        /// when every item of the first list has an id and type match in the second. So [A] against
        /// [A,B] is true, [A,B] against [A] is false, and duplicates are not counted.
        /// </summary>
        public static bool Compare(List<ScObject> lstObjs, List<ScObject> lstCompareObjs)
        {
            try
            {
                if ((lstObjs == null) && (lstCompareObjs == null))
                { return true; }

                if ((lstObjs.Count <= 0) && (lstCompareObjs.Count <= 0))
                { return true; }

                if ((lstObjs == null) || (lstCompareObjs == null))
                { return false; }

                if ((lstObjs.Count <= 0) || (lstCompareObjs.Count <= 0))
                { return false; }

                foreach (ScObject obj in lstObjs)
                {
                    bool bExists = Exists(lstCompareObjs, obj);
                    if (bExists == false)
                    {
                        return false;
                    }
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
            catch
            {
                return false;
            }
        }
        #endregion
    }
}
