/*
 * Keeps a list of named contact categories, each with an expanded flag, and persists it as an XML
 * file. The manager reads the file when it is constructed, turning each Category element into a
 * Category through the XmlNode constructor. Save rewrites the whole file through
 * CreateCategoryNode. Add, remove, lookup and expand changes compare names case-insensitively by
 * lowercasing both sides. A non-null file name guarantees at least one empty-name category after
 * loading.
 */
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System;

namespace MapSend.Contacts
{
    /// <summary>
    /// Ordering uses the name alone, so sorting a list of categories ignores the expanded flag.
    /// </summary>
    public class Category :  IComparable<Category>
    {
        public string name = "";
        public bool expanded = false;

        public Category()
        {
        }

        public Category(string name, bool expanded)
        {
            this.name = name;
            this.expanded = expanded;
        }

        /// <summary>
        /// A missing attribute keeps the field default ("" or false). Expand goes through
        /// bool.Parse, so text other than true or false throws FormatException, which Load catches.
        /// </summary>
        public Category(XmlNode categoryNode)
        {
            XmlAttribute name = categoryNode.Attributes["Name"];
            if (name != null)
            {
                this.name = name.InnerText.Trim();
            }

            XmlAttribute expand = categoryNode.Attributes["Expand"];
            if (expand != null)
            {
                this.expanded = bool.Parse(expand.InnerText.Trim());
            }
        }

        /// <summary>
        /// Writes the form the XmlNode constructor reads back: expanded.ToString() yields "True" or
        /// "False", both accepted by bool.Parse.
        /// </summary>
        public void CreateCategoryNode(XmlDocument doc, XmlNode parent)
        {
            XmlNode categoryNode = doc.CreateNode(XmlNodeType.Element, "Category", "");
            parent.AppendChild(categoryNode);

            // Add name
            XmlAttribute name = doc.CreateAttribute("Name");
            name.Value = this.name;
            categoryNode.Attributes.Append(name);

            XmlAttribute expand = doc.CreateAttribute("Expand");
            expand.Value = this.expanded.ToString();
            categoryNode.Attributes.Append(expand);
        }

        #region IComparable<Category> Members

        public int CompareTo(Category other)
        {
            return this.name.CompareTo(other.name);
        }

        #endregion
    }

    public class ContactCategoriesManager
    {
        private string categFileName;
        public List<Category> categories = new List<Category>();

        public ContactCategoriesManager(string categFileName)
        {
            this.categFileName = categFileName;
            Load();
        }

        private void Load()
        {
            // With no file name, Load returns before the default category is added, so the list
            // stays empty.
            if (categFileName == null)
            {
                return;
            }

            if (File.Exists(categFileName))
            {
                // A parse failure is swallowed: categories added before the failing node stay, and
                // later ones are dropped.
                try
                {
                    XmlDocument doc = new XmlDocument();
                    doc.XmlResolver = null;
                    doc.Load(categFileName);

                    XmlNodeList catNodes = doc.DocumentElement.SelectNodes("Category");
                    foreach (XmlNode catNode in catNodes)
                    {
                        categories.Add(new Category(catNode));
                    }
                }
                catch
                {
                }
            }

            // Add element with empty name
            bool hasDefault = false;
            foreach (Category cat in categories)
            {
                if (cat.name == "")
                {
                    hasDefault = true;
                    break;
                }
            }
            // Adds one expanded empty-name category only when none was loaded; if the file already
            // had several, they all remain.
            if (!hasDefault)
            {
                Category defCat = new Category();
                defCat.expanded = true;
                categories.Add(defCat);
            }
        }

        public void Save()
        {
            if (categFileName == null)
            {
                return;
            }
            // The existing file is deleted and rebuilt from scratch, with one Category child under
            // a CategoriesBase root per list entry, in list order.
            if (File.Exists(categFileName))
            {
                File.Delete(categFileName);
            }
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", null));
            XmlNode parent = doc.CreateNode(XmlNodeType.Element, "CategoriesBase", "");
            foreach (Category cat in categories)
            {
                cat.CreateCategoryNode(doc, parent);
            }
            doc.AppendChild(parent);
            doc.Save(categFileName);
        }

        public void SetExpandedForCategory(string name, bool expanded)
        {
            foreach (Category cat in categories)
            {
                if (cat.name.ToLower() == name.ToLower())
                {
                    cat.expanded = expanded;
                    break;
                }
            }
        }

        public void RemoveCategory(string name)
        {
            foreach (Category cat in categories)
            {
                if (cat.name.ToLower() == name.ToLower())
                {
                    // The break is required; continuing the foreach after modifying the List would
                    // throw InvalidOperationException. Only the first match is removed.
                    categories.Remove(cat);
                    break;
                }
            }
        }

        public void AddCategory(string name)
        {
            // First, search in current categories
            foreach (Category cat in categories)
            {
                // With "Friends" present, AddCategory("friends") returns without adding anything.
                // New categories start collapsed.
                if (cat.name.ToLower() == name.ToLower())
                {
                    return;
                }
            }
            Category newCategory = new Category();
            newCategory.name = name;
            newCategory.expanded = false;
            categories.Add(newCategory);
        }

        public bool IsCategoryUsed(string name)
        {
            foreach (Category cat in categories)
            {
                if (cat.name.ToLower() == name.ToLower())
                {
                    return true;
                }
            }
            return false;
        }
    }
}
