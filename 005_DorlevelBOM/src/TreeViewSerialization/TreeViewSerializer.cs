using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using DorlevelBOM;

//Write the tree in the xml file with serialization.

namespace TreeViewSerialization
{
	/// <summary>
	/// This object is used to serialize and deserialize a TreeView.
	/// </summary>
	public class TreeViewSerializer
    {
        public TreeViewSerializer()
		{

        }

		#region Save TreeView

		/// <summary>
		/// These strings are the file format. SaveNodes writes them and SetAttributeValue matches
		/// on them, so renaming one stops older files from loading that field.
		/// </summary>
		private const string XmlNodeTag = "node";
		private const string XmlNodeTextAtt = "text";
		private const string XmlNodeTextAtt2 = "stok_kodu";
		private const string XmlNodeTextAtt3 = "stok_adi";
		private const string XmlNodeTextAtt4 = "miktar";
		private const string XmlNodeTextAtt5 = "receteID";
		private const string XmlNodeTextAtt6 = "ustReceteID";
		private const string XmlNodeTextAtt7 = "opNo";
		private const string XmlNodeTextAtt8 = "Tip";
		private const string XmlNodeTextAtt9 = "BilesenAciklamasi";
		
		private const string XmlNodeTagAtt = "tag";
		private const string XmlNodeImageIndexAtt = "imageindex";

		/// <summary>
		/// Saves the selected TreeView.
		/// </summary>
		/// <param name="treeView">The TreeView that will be saved</param>
		/// <param name="fileName">The file name where the TreeView will be saved</param>
		public void SerializeTreeView(TreeView treeView, string fileName)
		{
			var textWriter = new XmlTextWriter(fileName, Encoding.UTF8);
			textWriter.WriteStartDocument();
			textWriter.WriteStartElement("TreeView");
			//Save the nodes.
			SaveNodes(treeView.Nodes, textWriter);
			textWriter.WriteEndElement();
			textWriter.Close();
		}

		//It's called from RootNodes in a recursive way.
		private void SaveNodes(TreeNodeCollection nodesCollection, XmlTextWriter textWriter)
		{
			for (var i = 0; i < nodesCollection.Count; i++)
            {
                var node = nodesCollection[i];

                // Only nodes whose tag has NetsiseGonder set are written, and a skipped node drops
                // its whole subtree. NetsiseGonder, BirimAgirlik, Adet, SwMiktar and the unit
                // codes are not written, so loaded tags hold defaults, including NetsiseGonder
                // false.
                if (node.Tag is DorlevelAraBilesen && (node.Tag as DorlevelAraBilesen).NetsiseGonder == true)
                {
                    textWriter.WriteStartElement(XmlNodeTag);
                    textWriter.WriteAttributeString(XmlNodeTextAtt, node.Text);
                    textWriter.WriteAttributeString(XmlNodeImageIndexAtt, node.ImageIndex.ToString());
                    if (node.Tag != null)
                    {
                        textWriter.WriteAttributeString(XmlNodeTextAtt2, (node.Tag as DorlevelAraBilesen).StokKodu);
                        textWriter.WriteAttributeString(XmlNodeTextAtt3, (node.Tag as DorlevelAraBilesen).StokAdi);
                        textWriter.WriteAttributeString(XmlNodeTextAtt4, (node.Tag as DorlevelAraBilesen).Miktar.ToString());
                        textWriter.WriteAttributeString(XmlNodeTextAtt5, (node.Tag as DorlevelAraBilesen).ReceteID.ToString());
                        textWriter.WriteAttributeString(XmlNodeTextAtt6, (node.Tag as DorlevelAraBilesen).UstReceteID.ToString());
                        textWriter.WriteAttributeString(XmlNodeTextAtt7, (node.Tag as DorlevelAraBilesen).opNo);
                        textWriter.WriteAttributeString(XmlNodeTextAtt8, (node.Tag as DorlevelAraBilesen).Tip);
                        textWriter.WriteAttributeString(XmlNodeTextAtt9, (node.Tag as DorlevelAraBilesen).BilesenAciklamasi);
                    }
                    if (node.Nodes.Count > 0)
                    {
                        SaveNodes(node.Nodes, textWriter);
                    }

                    textWriter.WriteEndElement();
                }
            }

        }

		#endregion

		#region Read serialized TreeView

		/// <summary>
		/// Reads a serialized treeview.
		/// </summary>
		/// <param name="treeView">The tree view where the serialized tree view will be read.</param>
		/// <param name="fileName">The file name that constains the serialized tree view.</param>
		public void DeserializeTreeView(TreeView treeView, string fileName)
		{


            // Rebuilds the tree from a file written by SerializeTreeView. parentNode follows the
            // open node element: a non-empty element opens a level and its end tag closes it.
            XmlTextReader reader = null;

            try
            {
                //stops redrawing treeview til all nodes are loaded
                treeView.BeginUpdate();

                reader = new XmlTextReader(fileName);
                // External DTDs and entities are not fetched while reading.
                reader.XmlResolver = null;
                TreeNode parentNode = null;
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        if (reader.Name == XmlNodeTag)
                        {
                            var newNode = new TreeNode();
                            // Read before MoveToAttribute, because once the reader sits on an
                            // attribute IsEmptyElement is false.
                            var isEmptyElement = reader.IsEmptyElement;
                            // Loading node attributes
                            int attributeCount = reader.AttributeCount;
                            if (attributeCount > 0)
                            {
                                for (int i = 0; i < attributeCount; i++)
                                {
                                    reader.MoveToAttribute(i);
                                    SetAttributeValue(newNode, reader.Name, reader.Value);
                                }
                            }
                            //Add the node in the parent
                            if (parentNode != null)
                                parentNode.Nodes.Add(newNode);
                            else
                                treeView.Nodes.Add(newNode);
                            //If the node has child nodes, set the new node as parent node.
                            if (!isEmptyElement)
                            {
                                // A self-closing node produces no EndElement. Making it the parent
                                // would send the climb one level too high.
                                parentNode = newNode;
                            }
                        }
                    }
                    else if (reader.NodeType == XmlNodeType.EndElement)
                    {
                        if (reader.Name == XmlNodeTag)
                        {
                            //I already finish to read the child nodes, so I have to go back to the parent node.
                            parentNode = parentNode.Parent;
                        }
                    }
                    else if (reader.NodeType == XmlNodeType.XmlDeclaration)
                    {
                        //I am at the beginning of the file. I skip this and go to read the next line, which should be a node element.
                        //Actually this is not necesary, because there are no other Element node types in the file except the nodes
                        continue;
                    }
                    else if (reader.NodeType == XmlNodeType.None)
                    {
                        return;
                    }
                    else if (reader.NodeType == XmlNodeType.Text)
                    {
                        //Add the text to the parent node
                        //Actually, this is not necessary, because all the text of the nodes are stored in the attributes.
                        //If you modify this code, please consider storing the Text also as a Text element, and not only as an attribute.
                        parentNode.Nodes.Add(reader.Value);
                    }
                }
            }
            finally
            {
                //enables redrawing of treeview after all nodes are added
                treeView.EndUpdate();
                reader.Close();
            }
        } //end of Load Serialization

        /// <summary>
        /// Called once per attribute. The first call gives the node a fresh DorlevelAraBilesen tag,
        /// and later calls fill that same tag. Unknown names are ignored. Malformed numbers throw
        /// from Convert or int.Parse and abort the load.
        /// </summary>
        private void SetAttributeValue(TreeNode node, string propertyName, string value)
        {
            
            DorlevelAraBilesen swTag = new DorlevelAraBilesen();
            if (node.Tag == null)
                node.Tag = swTag;

            if (propertyName == XmlNodeTextAtt)
            {
                node.Text = value;
            }
            else if (propertyName == XmlNodeTextAtt2)
            {
                (node.Tag as DorlevelAraBilesen).StokKodu = value;
            }
            else if (propertyName == XmlNodeTextAtt3)
            {
                (node.Tag as DorlevelAraBilesen).StokAdi = value;
            }
            else if (propertyName == XmlNodeTextAtt4)
            {
                (node.Tag as DorlevelAraBilesen).Miktar = Convert.ToDouble(value);
            }
            else if (propertyName == XmlNodeTextAtt5)
            {
                (node.Tag as DorlevelAraBilesen).ReceteID = Convert.ToInt32(value);
            }
            else if (propertyName == XmlNodeTextAtt6)
            {
                (node.Tag as DorlevelAraBilesen).UstReceteID = Convert.ToInt32(value);
            }
            else if (propertyName == XmlNodeTextAtt7)
            {
                (node.Tag as DorlevelAraBilesen).opNo = value;
            }
            else if (propertyName == XmlNodeTextAtt8)
            {
                (node.Tag as DorlevelAraBilesen).Tip = value;
            }
            else if (propertyName == XmlNodeTextAtt9)
            {
                (node.Tag as DorlevelAraBilesen).BilesenAciklamasi = value;
            }
            else if (propertyName == XmlNodeImageIndexAtt)
            {
                node.ImageIndex = int.Parse(value);
            }
            else if (propertyName == XmlNodeTagAtt)
            {
                node.Tag = value;
            }
        }



		#endregion


		#region xml display

		/// <summary>
		/// Loads any xml files in the treeview. It reads the nodes and attributes.
		/// </summary>
		public void LoadXmlFileInTreeView(TreeView treeView, string fileName)
		{
			XmlTextReader reader = null;

			try
			{
				//stops redrawing treeview til all nodes are loaded
				treeView.BeginUpdate();

				reader = new XmlTextReader(fileName);
				reader.XmlResolver = null;
				var node = new TreeNode(fileName);
				treeView.Nodes.Add(node);


				while (reader.Read())
				{
					if (reader.NodeType == XmlNodeType.Element)
					{
						var isEmptyElement = reader.IsEmptyElement;
						var elementText = new System.Text.StringBuilder();
						elementText.Append(reader.Name);
						// Loading node attributes
						int attributeCount = reader.AttributeCount;
						if (attributeCount > 0)
						{
							elementText.Append(" ( ");

							for (int i = 0; i <= attributeCount - 1; i++)
							{
								if (i != 0)
									elementText.Append(", ");

								reader.MoveToAttribute(i);
								elementText.Append(reader.Name);
								elementText.Append(" = ");
								elementText.Append(reader.Value);
							}
							elementText.Append(" ) ");
						}

						// Empty elements have no end tag, so they are added as leaves without
						// descending into them.
						if (isEmptyElement)
						{
							node.Nodes.Add(elementText.ToString());
						}
						else
						{
							node = node.Nodes.Add(elementText.ToString());
						}
					}
					else if (reader.NodeType == XmlNodeType.EndElement)
					{
						//I already finish to read the child nodes, so I have to go back to the parent node.
						node = node.Parent;
					}
					else if (reader.NodeType == XmlNodeType.XmlDeclaration)
					{
						//I am at the beginning of the file. I skip this and go to read the next line, which should be a node element.
						//Actually this is not necesary, because there are no other Element node types in the file except the nodes
						continue;
					}
					else if (reader.NodeType == XmlNodeType.None)
					{
						return;
					}
					else if (reader.NodeType == XmlNodeType.Text)
					{
						//Add the text to the parent node
						//Actually, this is not necessary, because all the text of the nodes are stored in the attributes.
						//If you modify this code, please consider storing the Text also as a Text element, and not only as an attribute.
						node.Nodes.Add(reader.Value);
					}
				}
			}
			finally
			{
				//enables redrawing of treeview after all nodes are added
				treeView.EndUpdate();

				reader.Close();
			}

		} //end of Load Serialization

		#endregion

    }
}
