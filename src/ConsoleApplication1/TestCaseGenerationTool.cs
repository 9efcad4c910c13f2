/*
 * Holds a list-backed object stack, a table mapping variable names to type strings, and an XML
 * loader with static settings. The loader is itself an XmlDocument: readFModule copies a module
 * file into it under a new "module" root, and the getters then search that copy. Processes are
 * looked up by the value of their first attribute. Each setter changes one found process and saves
 * the whole document to the path it is given.
 */
namespace ConsoleApplication1
{
    public class CStack
    {
        /// <summary>
        /// Position of the top item, kept equal to list.Count - 1; -1 means the stack is empty.
        /// </summary>
        int index;
        System.Collections.ArrayList list;
        public CStack()
        {
            list = new System.Collections.ArrayList();
            index = -1;
        }
        public int count
        {
            get
            {
                return list.Count;
            }
        }

        public void Push(object item)
        {
            // The end of the list is the top, so after Push(a) then Push(b), index is 1 and Peek
            // returns b.
            list.Add(item);
            index++;
        }

        public object Pop()
        {
            // On an empty stack index is -1, and ArrayList throws for that position; the same
            // holds for DelPeek and Peek.
            object item = list[index];
            list.RemoveAt(index);
            index--;
            return item;
        }
        /// <summary>
        /// Drops the top item without returning it, keeping index in step with the list.
        /// </summary>
        public void DelPeek()
        {
            list.RemoveAt(index);
            index--;
        }

        public void Clear()
        {
            list.Clear();
            index = -1;
        }

        public object Peek()
        {
            return list[index];
        }

        public bool IsNull()
        {
            // Emptiness is judged from index, which matches count being zero as long as every
            // change goes through these methods.
            if (index == -1)
                return true;
            else
                return false;
        }
    }

    /// <summary>
    /// Keys are variable names and values their type strings.
    /// </summary>
    public class VarTable : System.Collections.Hashtable
    {
        public void AddVar(string value, string type)
        {
            // The first type stored for a name wins: AddVar("x","int") then AddVar("x","real")
            // leaves "int", with no error.
            if (!this.Contains(value))
            {
                this.Add(value, type);
            }
        }

        public VarTable()
        { }
    }

}
namespace TestCaseGenerationTool
{
    using System;
    using System.Xml;
    class ReadXML : XmlDocument
    {
        public ReadXML()
        {
            Init();
        }

        void Init()
        {
        }
        public void readFModule(string fileName)
        {
            // Clears any previously loaded module so a second load does not merge with the first.
            RemoveAll();
            XmlTextReader reader = new XmlTextReader(fileName);
            // With no resolver, external resources such as DTDs are not fetched while reading.
            reader.XmlResolver = null;
            XmlDocument doc = this;
            XmlDeclaration dec = doc.CreateXmlDeclaration("1.0", "UTF-8", null);
            XmlElement root = doc.CreateElement("module");
            XmlElement nodeOne = null;
            XmlElement nodeTemp = null;
            int iCount = 0;
            doc.AppendChild(dec);
            while (reader.Read())
            {
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        // Every element at depth 2 or deeper is attached directly to nodeOne, the
                        // last depth-1 element. A grandchild therefore becomes a sibling of its
                        // parent in the copy.
                        if (reader.Depth > 1)
                        {
                            nodeTemp = doc.CreateElement(reader.Name);
                            nodeOne.AppendChild(nodeTemp);
                            iCount = reader.AttributeCount;
                            reader.MoveToFirstAttribute();
                            for (int i = 0; i < iCount; i++)
                            {
                                nodeTemp.SetAttribute(reader.Name, reader.Value);
                                reader.MoveToNextAttribute();
                            }
                        }
                        else if (reader.Depth == 0)
                        {
                            // The source root's attributes go onto the "module" root whatever the
                            // source root is named, and only here is the root attached to the
                            // document.
                            iCount = reader.AttributeCount;
                            reader.MoveToFirstAttribute();
                            for (int i = 0; i < iCount; i++)
                            {
                                root.SetAttribute(reader.Name, reader.Value);
                                reader.MoveToNextAttribute();
                            }
                            doc.AppendChild(root);
                        }
                        else
                        {

                            // A depth-1 element becomes the current parent for all deeper elements
                            // and for text directly inside it.
                            nodeOne = doc.CreateElement(reader.Name);
                            root.AppendChild(nodeOne);
                            iCount = reader.AttributeCount;
                            reader.MoveToFirstAttribute();
                            for (int i = 0; i < iCount; i++)
                            {
                                Console.WriteLine(reader.Name + "||" + reader.Value);
                                nodeOne.SetAttribute(reader.Name, reader.Value);
                                reader.MoveToNextAttribute();
                            }

                        }
                        // Moves the reader back from the attribute list to the element that owns
                        // it, so the next Read continues from the element.
                        reader.MoveToContent();
                        iCount = 0;
                        break;
                    case XmlNodeType.Text:
                        // Text deeper than depth 2 goes to the last element created at depth 2 or
                        // more. Text directly inside a depth-1 element, which sits at depth 2,
                        // goes to nodeOne.
                        if (reader.Depth > 2 && nodeTemp != null)
                        {
                            nodeTemp.InnerText = reader.Value;

                        }
                        else
                        {
                            nodeOne.InnerText = reader.Value;
                        }
                        break;
                    case XmlNodeType.EndElement:
                        // Elements are attached when they start, so an empty element and one
                        // with child elements are kept too.
                        break;
                    case XmlNodeType.Attribute:
                        break;
                }
            }
            // Ensures a typeDeclaration element exists, so GettypeDeclarationNode finds one after
            // any load.
            if (this.GetElementsByTagName("typeDeclaration")[0] == null)
            {
                root.AppendChild(this.CreateElement("typeDeclaration"));
            }

            reader.Close();
            Console.WriteLine("finished ");

        }


        public XmlNode GettypeDeclarationNode()
        {
            // Returns the first matching element anywhere in the document, or null when none
            // exists, since the list indexer returns null past its end.
            return GetElementsByTagName("typeDeclaration")[0];
        }
        public XmlNode GetvariableDeclarationNode()
        {
            return GetElementsByTagName("variableDeclaration")[0];
        }
        public XmlNode GettypeAndStateInvariantsNode()
        {
            return GetElementsByTagName("typeAndStateInvariants")[0];
        }
        public XmlNode GetmoduleDecomNode()
        {
            return GetElementsByTagName("moduleDecom")[0];
        }

        public XmlNodeList GetprocessList()
        {
            return GetElementsByTagName("process");
        }
        public XmlNode GetProcess(string name)
        {
            XmlNodeList processList = GetElementsByTagName("process");
            foreach (XmlNode process in processList)
            {

                // The first attribute is treated as the process name, and the first match is
                // returned.
                if (name.Equals(process.Attributes[0].Value))
                {
                    return process;
                }
            }
            Console.WriteLine("プロセス名　" + name + "　は見つかりませんでした");
            return null;
        }
        public string GetProcessCondition(string name)
        {
            // Returns a "Not found" text rather than null; each call searches the document again.
            if (GetProcess(name) == null)
            { return "Not found　process " + name; }
            else
            {

                return GetProcess(name).InnerText;
            }
        }
        public string GetProcessHead(string name)
        {
            if (GetProcess(name) == null)
            { return "Not found　process " + name; }
            else
            {
                // The head is read from the second attribute of the process element.
                return GetProcess(name).Attributes[1].Value;
            }
        }
        public void SetProcessContent(string name, string content, string filePath)
        {
            // Nothing is changed or saved when the process is absent; otherwise the whole document
            // is written to filePath.
            if (GetProcess(name) != null)
            {
                GetProcess(name).InnerText = content;
                Save(filePath);
            }
        }
        public void SetProcessHead(string name, string content, string filePath)
        {
            if (GetProcess(name) != null)
            {
                GetProcess(name).Attributes[1].Value = content;
                Save(filePath);
            }
        }
        public void SetProcessName(string name, string newName, string filePath)
        {
            if (GetProcess(name) != null)
            {
                GetProcess(name).Attributes[0].Value = newName;
                Save(filePath);
            }
        }

    }
}
namespace TestCaseGenerationTool
{
    public class Setting
    {
        public Setting()
        {
        }
        /// <summary>
        /// These static fields are shared by all code in the process, so a change affects every
        /// later use.
        /// </summary>
        public static bool GenerateErrorCase = false;
        public static bool GenerateBoundaryCase = false;
        public static int GenValue = 10;
        public static int tryTimes = 10;
    }
}
