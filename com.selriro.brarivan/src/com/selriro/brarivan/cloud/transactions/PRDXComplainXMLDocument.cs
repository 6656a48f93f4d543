/*
 * Builds an XML complaint message about one article and returns it as a string. createXMLMessage
 * wraps createXMLMessage0, which assembles a foodcloud root with a terminal block describing the
 * device and app, and a messages block holding one timestamped message with the creator user and a
 * prd_datasheet_complain section. That section holds the article element from createArticleRoot,
 * chosen by runtime type. createTestProtocol fills in the article's descriptive fields and adds a
 * complains element only if there is a remark, a flagged attribute or a checked allergen. The
 * document is saved through a StringWriter whose Encoding reports ISO-8859-1, so the declaration
 * names that charset.
 */
using System;
using System.Runtime.CompilerServices;
using System.Xml.Linq;
using com.selriro.brarivan.cloud.app;
using android.content;
using android.os;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.model;
using com.selriro.brarivan.j2pcl.lang;
using com.selriro.brarivan.j2pcl.util;
using TextUtils = android.text.TextUtils;

using ABO = com.selriro.brarivan.cloud.beans.ABO;
using BSP = com.selriro.brarivan.cloud.beans.BSP;
using WST = com.selriro.brarivan.cloud.beans.WST;
using EKP = com.selriro.brarivan.cloud.beans.EKP;
using PRD = com.selriro.brarivan.cloud.beans.PRD;
using System.Text;
using System.IO;
using com.selriro.brarivan.j2pcl.math;

namespace com.selriro.brarivan.cloud.transactions
{


	public class PRDXComplainXMLDocument
	{
		private readonly FoodApp sellyapp;

		public PRDXComplainXMLDocument(FoodApp sellyapp)
		{
			this.sellyapp = sellyapp;
		}

		/// <returns> Encoded application data </returns>
		public string createXMLMessage(BrarivanArticle abean)
		{
			// An exception anywhere in building, including a failed cast in the allergen code,
			// goes to handleException, and the caller gets null instead of a throw.
			try
			{
				return createXMLMessage0(abean);
			}
			catch (Exception ex)
			{
				sellyapp.handleException(ex);
			}
			return null;
		}

		/// <summary>
		/// XDocument.Save to a TextWriter writes the writer's Encoding into the XML declaration. A
		/// plain StringWriter reports UTF-16, so this override keeps the header at ISO-8859-1.
		/// </summary>
		private sealed class ISO_8859_1_StringWriter : StringWriter
		{

			public override Encoding Encoding { get { return Encoding.GetEncoding("ISO-8859-1"); } }


		}


		private string createXMLMessage0(BrarivanArticle abean)
		{
			XElement terminalRoot = new XElement("terminal");
            terminalRoot.Add(new XElement("code",Convert.ToString("sellyping")));
            // The serial is the stored device UUID preference, and the default is null when the
            // preference is absent.
            terminalRoot.Add(new XElement("serial", Convert.ToString(sellyapp.PresentationModel.getPrefString("foodapp.uuid.device", null))));
            terminalRoot.Add(new XElement("appname", Convert.ToString(FoodAppUtils.getAppNameByPID(sellyapp))));
            terminalRoot.Add(new XElement("versioncode", FoodAppUtils.getVersionCode(sellyapp)));
            terminalRoot.Add(new XElement("versionname", Convert.ToString(FoodAppUtils.getVersionName(sellyapp))));
            terminalRoot.Add(new XElement("platform", Convert.ToString(BrarivanDevice.OS)));
            terminalRoot.Add(new XElement("idiom", Convert.ToString(BrarivanDevice.Idiom)));

			XElement creatorRoot = new XElement("creator");
            creatorRoot.SetAttributeValue ("usr", sellyapp.UserCredentials.usr);

			XElement messageRoot = new XElement("message");
            // Milliseconds since the Unix epoch.
            messageRoot.SetAttributeValue("timestamp", DateTimeHelperClass.CurrentUnixTimeMillis());
            messageRoot.Add(creatorRoot);
            // Nesting is prd_datasheet_complain > sellyarticles > sellyarticle, and its content is
            // the list from createTestProtocol. An empty list leaves sellyarticle empty.
            messageRoot.Add(new XElement("prd_datasheet_complain",
					new XElement("sellyarticles",
					new XElement("sellyarticle", createTestProtocol(abean)))));


			// The resulting shape is foodcloud > terminal plus messages > message.
			XElement root = new XElement("foodcloud",
					terminalRoot,
					new XElement("messages",
					messageRoot));

			XDocument doc = new XDocument(new XDeclaration("1.0","ISO-8859-1","yes"),
				root
			);
			using (StringWriter sw = new ISO_8859_1_StringWriter())
			{
                doc.Save(sw);
				// The text comes from the in-memory buffer. The overridden Encoding changes only
				// the declared charset, not the string.
				return sw.GetStringBuilder().ToString();
			}

		 }

		/// <summary>
		/// Tests the runtime type in the order EKP, BSP, ABO, WST, PRD, so a bean matching several
		/// tests takes the first. The element is named after the type and carries an id attribute.
		/// PRD uses PrdIdStr while the others use the BigDecimal id as plain text. Null or any
		/// other type gives null.
		/// </summary>
		private XElement createArticleRoot(BrarivanArticle abean)
		{
			if (abean == null)
			{
				return null;
			}

			if (abean is EKP)
			{
                XElement root = new XElement("ekp");
                root.SetAttributeValue("id", ((EKP)abean).id.toPlainString());
                return root;
			}
			else if (abean is BSP)
			{
                XElement root = new XElement("bsp");
                root.SetAttributeValue("id", ((BSP)abean).id.toPlainString());
                return root;
			}
			else if (abean is ABO)
			{
                XElement root = new XElement("abo");
                root.SetAttributeValue ("id", ((ABO)abean).id.toPlainString());
				return root;
			}
			else if (abean is WST)
			{
                XElement root = new XElement("wst");
                root.SetAttributeValue ("id", ((WST)abean).id.toPlainString());
				return root;
			}
			else if (abean is PRD)
			{
                XElement root = new XElement("prd");
                root.SetAttributeValue("id", ((PRD)abean).PrdIdStr);
                return root;
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Returns a list of zero or one element. It is empty when the article is null or its type
		/// is not recognised by createArticleRoot.
		/// </summary>
		private J2CList<XElement> createTestProtocol(BrarivanArticle abean)
		{

			J2CList<XElement> ret = new J2CVector<XElement>();

			if (abean == null)
			{
				return ret;
			}

            XElement root = createArticleRoot(abean);

            if (root == null)
			{
				return ret;
			}

            root.Add(new XElement("name", abean.Name));

			// bstnr is written only when the text is non-null and non-empty.
			if (!string.ReferenceEquals(abean.BSTNr, null) && !TextUtils.isEmpty(abean.BSTNr))
			{
                root.Add(new XElement("bstnr", abean.BSTNr));
			}
            // These elements are always added. A null value produces an empty element rather than
            // being skipped.
            root.Add(new XElement("group", abean.Group));
            root.Add(new XElement("category", abean.Category));
            root.Add(new XElement("merchant", abean.LIFName));
            root.Add(new XElement("pake", abean.PAKE));
            root.Add(new XElement("paki", abean.PAKI));
            root.Add(new XElement("pake1", abean.PAKE1));


            if (abean.WST0 != null)
			{
                root.Add(new XElement("wstid", abean.WST0.id.toPlainString()));
			}

            if (!string.ReferenceEquals(abean.PrdIdStr, null) && !TextUtils.isEmpty(abean.PrdIdStr))
			{
                root.Add(new XElement("prdid", abean.PrdIdStr));
			}

			// The complains element is attached only if the helper reports that it added at least
			// one child.
			XElement complainsRoot = new XElement("complains");
			if (createTestProtocolComplaines(complainsRoot,abean))
			{
                root.Add(complainsRoot);
			}

			ret.Add(root);
			return ret;
		}

		/// <summary>
		/// Adds remark, attributes and allergens children to complainChild and returns true if any
		/// of them was added. Both lists are built before the checks, even when they end up unused.
		/// </summary>
		private bool createTestProtocolComplaines(XElement complainChild, BrarivanArticle abean)
		{
			if (abean == null)
			{
				return false;
			}

			bool hasComplained = false;

			var complainedAttributes = createTestProtocolComplainedAttributes(abean);

			var complainedAllergens = createTestProtocolComplainedAllergens(abean);

			if (!TextUtils.isEmpty(abean.ComplainRemark))
			{
                complainChild.Add(new XElement("remark", abean.ComplainRemark.Trim()));
				hasComplained |= true;
			}

			if (complainedAttributes.size() > 0)
			{
                complainChild.Add(new XElement("attributes", complainedAttributes));
				hasComplained |= true;
			}

			if (complainedAllergens.size() > 0)
			{
                complainChild.Add(new XElement("allergens", complainedAllergens));
				hasComplained |= true;
			}

			return hasComplained;
		}

		/// <summary>
		/// Checks attribute ids 1 through 4 on the bean. Each complained id yields an attribute
		/// element with id, complained=true and a localised name from resources. For example,
		/// complaints on 2 and 4 give two elements with ids "2" and "4".
		/// </summary>
		private J2CList<XElement> createTestProtocolComplainedAttributes(BrarivanArticle abean)
		{
			J2CList<XElement> ret = new J2CVector<XElement>();
			int attributeid;
			for (int i = 1;i <= 4;i++)
			{
				if (abean.hasAttributeBeenComplained(i))
				{
                    XElement attributeChild = new XElement("attribute");
					attributeid = i;

                    attributeChild.SetAttributeValue("id", Convert.ToString(attributeid));
                    attributeChild.SetAttributeValue("complained", true);

					switch (attributeid)
					{
					case 1:
                        attributeChild.SetAttributeValue("name", sellyapp.Resources.getString("action_menu_plb_ins_complain_nutrients_chkbox"));
						break;
					case 2:
                        attributeChild.SetAttributeValue("name", sellyapp.Resources.getString("action_menu_plb_ins_complain_allergens_chkbox"));
						break;
					case 3:
                        attributeChild.SetAttributeValue("name", sellyapp.Resources.getString("action_menu_plb_ins_complain_additives_chkbox"));
						break;
					case 4:
                        attributeChild.SetAttributeValue("name", sellyapp.Resources.getString("action_menu_plb_ins_complain_allergenscode_chkbox"));
						break;
					}

					ret.Add(attributeChild);
				}
			}
			return ret;
		}

		/// <summary>
		/// Complained allergens are read from a PRD held on the article. If that PRD is null, the
		/// result is an empty list.
		/// </summary>
		private J2CList<XElement> createTestProtocolComplainedAllergens(BrarivanArticle abean)
		{
			if (abean.PrdxComplainedAllergens == null)
			{
				return new J2CVector<XElement>();
			}
			return createTestProtocolAllergens(abean.PrdxComplainedAllergens);
		}

		private J2CList<XElement> createTestProtocolAllergens(PRD aprd)
		{
			if (aprd == null)
			{
				return new J2CVector<XElement>();
			}
			if (aprd.Allergens == null)
			{
				return new J2CVector<XElement>();
			}
			return createTestProtocolAllergens(aprd.Allergens);
		}

		/// <summary>
		/// Every non-null entry is cast to PRD.Allergen, so a different PRDAttribute subtype throws
		/// here. Only entries with Checked set are emitted, with id and shortName.
		/// </summary>
		private J2CList<XElement> createTestProtocolAllergens(J2CList<PRD.PRDAttribute> allergens)
		{
			J2CList<XElement> ret = new J2CVector<XElement>();
			if (allergens == null)
			{
				return ret;
			}
            foreach (PRD.PRDAttribute attrib in allergens)
			{
				if (attrib != null && ((PRD.Allergen)attrib).Checked)
				{
                    XElement allergenTag = new XElement("allergen");
                    allergenTag.SetAttributeValue("id", ((PRD.Allergen)attrib).id);
                    allergenTag.SetAttributeValue("name", ((PRD.Allergen)attrib).shortName);
					ret.Add(allergenTag);
				}
			}
			return ret;
		}

	}

}
