/*
 * Builds and submits a food-inspection protocol for recipe components (MNC) and their matched
 * ingredients (BSP4MNC). BSP4MNCSearchModel is kept as a join of MNCSearchModel entries against
 * BSP4FISearchModel by MNC id, and it is rebuilt whenever an observer on BSP4FISearchModel fires.
 * Ingredient lists and selection are delegated to a lazily created
 * WST7ViewDetails4BSP4MNCTransaction. createTestProtocolXML serializes an ISO-8859-1 document,
 * hands it to a one-shot consumer and fires the completed event.
 * onBSP4MNCProtocolConsumerCompleted then logs the result, and commit or rollback release every
 * registration.
 */
namespace com.selriro.brarivan.cloud.transactions
{
	using System;
	using System.Collections.ObjectModel;
	using System.Text;
	using TextUtils = android.text.TextUtils;

	using com.selriro.brarivan.cloud.beans;
	using Allergen = com.selriro.brarivan.cloud.beans.PRD.Allergen;
	using Additive = com.selriro.brarivan.cloud.beans.PRD.Additive;
	using PRDAttribute = com.selriro.brarivan.cloud.beans.PRD.PRDAttribute;

	using BigDecimal = com.selriro.brarivan.j2pcl.math.BigDecimal;
	using com.selriro.brarivan.j2pcl.util;

	using ServerEventType = com.selriro.brarivan.app.transfer.ServerEventType;
	using DefaultServerEvent = com.selriro.brarivan.app.transfer.DefaultServerEvent;

	using FoodApp = com.selriro.brarivan.cloud.app.FoodApp;
	using FoodAppConstant = com.selriro.brarivan.cloud.model.FoodAppConstant;
	using ServerEventType4FoodAppConst = com.selriro.brarivan.cloud.model.ServerEventType4FoodAppConst;
	using com.selriro.brarivan.cloud.lists;
	using com.selriro.brarivan.cloud.consumer;

	using XDocument = System.Xml.Linq.XDocument;
	using XElement = System.Xml.Linq.XElement;
	using XDeclaration = System.Xml.Linq.XDeclaration;
	using StringWriter = System.IO.StringWriter;

	using PropertyChangedEventHandler = System.ComponentModel.PropertyChangedEventHandler;
	using PropertyChangedEventArgs = System.ComponentModel.PropertyChangedEventArgs;

	/// <summary>
	/// Also serves as the Callback of BSP4MNCProtocolConsumer, so the consumer created in
	/// registerBSP4MNCProtocolCompleteConsumer reports the submitted protocol id back through
	/// onBSP4MNCProtocolConsumerCompleted.
	/// </summary>
	public class BSP4MNCDetails4FITransaction : WST4WGRDetailsTransaction<MNC, LIF, BSP4MNC>, System.ComponentModel.INotifyPropertyChanged, BSP4MNCProtocolConsumer.Callback
	{
		public event PropertyChangedEventHandler PropertyChanged;

		private const string LOGTAG = "BSP4MNCDetails4FITransaction";

		/// <summary>
		/// Created on first use by getViewDetailsTransaction. It is rolled back and nulled by both
		/// commit and rollback, and doPerformSearch returns false while it is null.
		/// </summary>
		private WST7ViewDetails4BSP4MNCTransaction viewDetailsTransaction;

		/// <summary>
		/// Null means no observer is registered on BSP4FISearchModel. Both
		/// createAndFillFilteredModel and notifyDataSetChanged register it only when it is null, so
		/// it is registered at most once.
		/// </summary>
		private BSP4MNCDetails4FITransaction.BSP4FISearchModelObserver bsp4FISearchModelObserver;

		/// <summary>
		/// Non-null only while a submitted protocol awaits its completion event. The completion
		/// callback, commit, rollback and a new submission all remove it.
		/// </summary>
		private BSP4MNCProtocolConsumer bsp4mncProtocolCompleteConsumer;

		public BSP4MNCDetails4FITransaction(FoodApp sellyapp, MNC aselected, Type caller, string title) : base(sellyapp, TransactionType4FoodApp.BSP4MNCDETAILS4FI_TRANSACTION, aselected, caller, title)
		{
			refreshBSP4MNCSearchModel();
		}

		private void registerBSP4MNCProtocolCompleteConsumer(string subject, string protocol)
		{
			// A second call while a consumer is pending keeps the first consumer, together with
			// its subject and protocol body, and the new arguments are dropped.
			if (bsp4mncProtocolCompleteConsumer == null)
			{
				bsp4mncProtocolCompleteConsumer = new BSP4MNCProtocolConsumer(sellyapp, this, subject, protocol);
				sellyapp.PresentationModel.registerServerEventConsumer(bsp4mncProtocolCompleteConsumer, EVENTS4BSP4MNCProtocolCompleted);
			}
		}

		private void removeBSP4MNCProtocolCompleteConsumer()
		{
			if (bsp4mncProtocolCompleteConsumer != null)
			{
				// Removal uses the same event array as registration, so the consumer is detached
				// from exactly the event type it was added for.
				sellyapp.PresentationModel.removeServerEventConsumer(bsp4mncProtocolCompleteConsumer, EVENTS4BSP4MNCProtocolCompleted);
				bsp4mncProtocolCompleteConsumer = null;
			}
		}

		/// <summary>
		/// Shared by registration and removal; it holds only the protocol-completed event type.
		/// </summary>
		private static readonly ServerEventType[] EVENTS4BSP4MNCProtocolCompleted = new ServerEventType[] {ServerEventType4FoodAppConst.BSP4MNC_PROTOCOL_COMPLETED};

		protected internal override SearchModelIf<MNC, LIF> SearchModel
		{
			get
			{
				return sellyapp.PresentationModel.MNCSearchModel;
			}
		}

		protected internal override SearchModelIf<MNC, LIF> createAndFillFilteredModel()
		{
			if (bsp4FISearchModelObserver == null)
			{
				// Registered here as well as in notifyDataSetChanged, so changes to
				// BSP4FISearchModel rebuild the joined model however the filtered model came
				// about.
				bsp4FISearchModelObserver = new BSP4FISearchModelObserver(this);
				sellyapp.PresentationModel.BSP4FISearchModel.registerObserver(bsp4FISearchModelObserver);
			}
			MNCSearchModel mncSearchModel = new MNCSearchModel(sellyapp, null);

			// The transporter copies every source entry into dest, so the filtered model holds the
			// full MNC list in source order.
			fillFilteredModel(mncSearchModel, new BeanTransporterAnonymousInnerClassHelper(SearchModel.Selected));
			return mncSearchModel;
		}

		private sealed class BSP4FISearchModelObserver : DataConsumerObserver<BSP4MNC>
		{
			private BSP4MNCDetails4FITransaction outerInstance;

			public BSP4FISearchModelObserver(BSP4MNCDetails4FITransaction outerInstance)
			{
				this.outerInstance = outerInstance;
			}

			public BSP4MNCDetails4FITransaction Outer
			{
				set
				{
					outerInstance = value;
				}
			}

			/// <summary>
			/// Rebuilds the joined model on every change, then selects the last observed entry. For
			/// example, with three entries the one at index 2 becomes the selection; an empty list
			/// only triggers the rebuild.
			/// </summary>
			public void notifyDataSetChanged(J2CList<BSP4MNC> observedList)
			{
				outerInstance.refreshBSP4MNCSearchModel();
				if (observedList.Count > 0)
				{
					outerInstance.ObservedBrarivanArticleSelected = observedList.get(observedList.Count - 1);
					outerInstance.synchronizeGUI();
				}
			}
		}

		private class BeanTransporterAnonymousInnerClassHelper : BeanTransporter<MNC>
		{
			private MNC mnc;

			public BeanTransporterAnonymousInnerClassHelper(MNC amnc)
			{
				this.mnc = amnc;
			}

			public virtual void getFilteredList(J2CList<MNC> source, J2CList<MNC> dest)
			{
				dest.addAll(source);
			}
		}

		/// <summary>
		/// Returns early unless a filtered MNCSearchModel exists. Otherwise it re-enables
		/// notifications, pushes the change to its observers and registers the BSP4FISearchModel
		/// observer if it is missing.
		/// </summary>
		public override void notifyDataSetChanged(J2CList<MNC> observedList)
		{
			if (filteredModel == null)
			{
				return;
			}
			if (!(filteredModel is MNCSearchModel))
			{
				return;
			}
			try
			{
				;
			}
			finally
			{
				filteredModel.NotifyObservers = true;
				filteredModel.notifyDataHasChanged();
				synchronizeGUI();
			}

			if (bsp4FISearchModelObserver == null)
			{
				bsp4FISearchModelObserver = new BSP4FISearchModelObserver(this);
				sellyapp.PresentationModel.BSP4FISearchModel.registerObserver(bsp4FISearchModelObserver);
			}
		}

		/// <summary>
		/// Runs the base commit first, then tears down the same state as rollback. The child
		/// details transaction is rolled back here too, not committed.
		/// </summary>
		public override void commit()
		{
			base.commit();
			removeBSP4MNCProtocolCompleteConsumer();
			if (bsp4FISearchModelObserver != null)
			{
				sellyapp.PresentationModel.BSP4FISearchModel.unregisterObserver(bsp4FISearchModelObserver);
				bsp4FISearchModelObserver = null;
			}
			if (viewDetailsTransaction != null)
			{
				viewDetailsTransaction.rollback();
				viewDetailsTransaction = null;
			}
			if (filteredModel != null)
			{
				filteredModel.unregisterObserver(this);
				((MNCSearchModel) filteredModel).dismissObservableViewModel();
				filteredModel = null;
			}
		}

		/// <summary>
		/// Same teardown as commit, after the base rollback: consumer, BSP4FISearchModel observer,
		/// child transaction, then the filtered model.
		/// </summary>
		public override void rollback()
		{
			base.rollback();
			removeBSP4MNCProtocolCompleteConsumer();
			if (bsp4FISearchModelObserver != null)
			{
				sellyapp.PresentationModel.BSP4FISearchModel.unregisterObserver(bsp4FISearchModelObserver);
				bsp4FISearchModelObserver = null;
			}
			if (viewDetailsTransaction != null)
			{
				viewDetailsTransaction.rollback();
				viewDetailsTransaction = null;
			}
			if (filteredModel != null)
			{
				filteredModel.unregisterObserver(this);
				((MNCSearchModel) filteredModel).dismissObservableViewModel();
				filteredModel = null;
			}
		}

		protected internal override bool SearchModelObserver
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Rebuilds BSP4MNCSearchModel with notifications suspended, so observers see one change at
		/// the end instead of one per add. The nested loops group matches by MNC order. For
		/// example, MNC ids 1,2 and ingredients with MncId 2,1,2 give the order: the id-1
		/// ingredient, then both id-2 ingredients. Ingredients whose MncId matches no MNC are left
		/// out.
		/// </summary>
		private void refreshBSP4MNCSearchModel()
		{
			// Holds the previous flag value so that the finally block restores it rather than
			// forcing it on.
			bool notifyObserversDisabled = sellyapp.PresentationModel.BSP4MNCSearchModel.NotifyObservers;
			try
			{
				sellyapp.PresentationModel.BSP4MNCSearchModel.NotifyObservers = false;
				sellyapp.PresentationModel.BSP4MNCSearchModel.clear(sellyapp.PresentationModel.BSP4MNCSearchModel.Parent);
				if (viewDetailsTransaction != null)
				{
					// The child's filters work on the list being rebuilt here, so they are reset.
					viewDetailsTransaction.resetFilters();
				}

				foreach (MNC mnc in sellyapp.PresentationModel.MNCSearchModel.List)
				{
					if (mnc == null)
					{
						continue;
					}

					foreach (BSP4MNC bspmnc in sellyapp.PresentationModel.BSP4FISearchModel.List)
					{
						if (bspmnc == null)
						{
							continue;
						}

						if (mnc.id.Equals(bspmnc.MncId))
						{
							sellyapp.PresentationModel.BSP4MNCSearchModel.add(bspmnc, sellyapp.PresentationModel.BSP4MNCSearchModel.Empty);
						}
					}
				}

				// Carries the BSP4FISearchModel selection over to the joined model only when one
				// exists; otherwise the selection is left as clear() left it.
				if (sellyapp.PresentationModel.BSP4FISearchModel.Selected != null)
				{
					sellyapp.PresentationModel.BSP4MNCSearchModel.Selected = sellyapp.PresentationModel.BSP4FISearchModel.Selected;
				}
			}
			catch (Exception ex)
			{
				sellyapp.handleException(ex);
			}
			finally
			{
				// Runs even after a handled exception, so observers always get a refresh with the
				// original notify setting.
				sellyapp.PresentationModel.BSP4MNCSearchModel.NotifyObservers = notifyObserversDisabled;
				sellyapp.PresentationModel.BSP4MNCSearchModel.notifyDataHasChanged();
			}
		}

		/// <summary>
		/// Collects the allergens with flag 0 from every ingredient's PRD0 into two sets.
		/// Ingredients with a positive id go to aprdPRD and all others to amanPRD. Each set gets a
		/// string of ids joined by ';' in first-seen order, so allergen ids 3 then 7 give "3;7".
		/// Duplicates are detected with Contains and are appended only once.
		/// </summary>
		public void refreshAllergensList(out PRD aprdPRD, out string allergensCRC, out PRD amanPRD, out string manualCRC)
		{
			// The outputs are assigned before the try block, so a handled exception still leaves
			// the caller with empty PRDs and empty strings.
			aprdPRD = new PRD("1", FoodAppConstant.PRDX_XML_TMPL, false);
			amanPRD = new PRD("2", FoodAppConstant.PRDX_XML_TMPL, false);
			allergensCRC = "";
			manualCRC = "";
			StringBuilder crsb = new StringBuilder();
			StringBuilder macrsb = new StringBuilder();
			try
			{
				J2CList<PRDAttribute> apa_allergens = new J2CVector<PRDAttribute>();
				J2CList<PRDAttribute> mpa_allergens = new J2CVector<PRDAttribute>();

				foreach (BSP4MNC bsp in sellyapp.PresentationModel.BSP4FISearchModel.List)
				{
					if (bsp.PRD0 == null)
					{
						continue;
					}
					J2CList<PRDAttribute> dal = bsp.PRD0.Allergens;
					if (dal == null || dal.Count == 0)
					{
						continue;
					}
					foreach (PRDAttribute ata in dal)
					{
						if (ata == null)
						{
							continue;
						}
						Allergen a = ata as Allergen;
						if (a.flag != 0)
						{
							continue;
						}
						if (bsp.id.longValue() > 0)
						{
							if (!apa_allergens.Contains(a))
							{
								apa_allergens.Add(a);

								if (crsb.Length > 0)
								{
									crsb.Append(";");
								}
								crsb.Append(a.id.ToString());
							}
						}
						else
						{
							if (!mpa_allergens.Contains(a))
							{
								mpa_allergens.Add(a);

								if (macrsb.Length > 0)
								{
									macrsb.Append(";");
								}
								macrsb.Append(a.id.ToString());
							}
						}
					}
				}
				// The allergens are injected only after the loop finishes, so an exception part
				// way through leaves both PRDs without any allergens.
				aprdPRD.injectAllergens(apa_allergens);
				amanPRD.injectAllergens(mpa_allergens);
				allergensCRC = crsb.ToString();
				manualCRC = macrsb.ToString();
			}
			catch (Exception ex)
			{
				sellyapp.handleException(ex);
			}
		}

		/// <summary>
		/// Walks the child transaction's filtered ingredient list and groups declared additives by
		/// quickOrderGrpId. A non-null amnc keeps only the group whose id equals amnc.id. grpList
		/// holds the first ingredient that opened each group. The string lists "group:id" pairs
		/// joined by ';', for example "4:12;4:15".
		/// </summary>
		public void refreshAdditivesList(MNC amnc, out Hashtable<BigDecimal, J2CVector<Additive>> grp2AdditiveHash, out J2CList<BSP4MNC> grpList, out string additivesCRC)
		{
			additivesCRC = "";
			grp2AdditiveHash = new Hashtable<BigDecimal, J2CVector<Additive>>();
			grpList = new J2CVector<BSP4MNC>();
			StringBuilder grcrc = new StringBuilder();
			try
			{
				// getViewDetailsTransaction creates the child transaction if it does not exist
				// yet, so this call can instantiate it.
				foreach (BSP4MNC bsp in getViewDetailsTransaction().FilteredModel.List)
				{
					if (bsp.PRD0 == null)
					{
						continue;
					}
					if (amnc != null)
					{
						if (!amnc.id.Equals(bsp.quickOrderGrpId))
						{
							continue;
						}
					}
					J2CList<PRDAttribute> dal = bsp.PRD0.DeclaredAdditives;
					if (dal == null || dal.Count == 0)
					{
							continue;
					}
					foreach (PRDAttribute ata in dal)
					{
						if (ata == null)
						{
							continue;
						}
						Additive adda = ata as Additive;
						// Additives with id 300 are excluded from both the groups and the string.
						if (adda.id == 300)
						{
							continue;
						}
						// A null result marks a group not yet seen. The new vector is stored under
						// the group id, and the current ingredient is recorded in grpList.
						J2CVector<Additive> adda_choice = grp2AdditiveHash[bsp.quickOrderGrpId];
						if (adda_choice == null)
						{
							adda_choice = new J2CVector<Additive>();
							grp2AdditiveHash[bsp.quickOrderGrpId] = adda_choice;
							grpList.add(bsp);
						}
						if (!adda_choice.Contains(adda))
						{
							// Insertion keeps each group sorted by ascending iKrzl: a new additive
							// goes before the first entry with a larger iKrzl, and equal values go
							// after the existing ones. For example, [2,5] plus 3 gives index 1 and
							// [2,3,5]; a further 5 finds nothing larger and is appended.
							int index = -1;
							foreach (Additive add in adda_choice)
							{
								if (add.iKrzl > adda.iKrzl)
								{
									index = adda_choice.IndexOf(add);
									break;
								}
							}
							if (index < 0)
							{
									adda_choice.add(adda);
							}
							else
							{
									adda_choice.Insert(index, adda);
							}

							if (grcrc.Length > 0)
							{
								grcrc.Append(";");
							}
							grcrc.Append(bsp.quickOrderGrpId.toPlainString());
							grcrc.Append(":");
							grcrc.Append(adda.id.ToString());
						}
					}
				}
				additivesCRC = grcrc.ToString();
			}
			catch (Exception ex)
			{
				sellyapp.handleException(ex);
			}
		}

		/// <summary>
		/// Requires a filtered model that is an MNCSearchModel; it throws if the model is null.
		/// </summary>
		public ObservableCollection<MNC> ObservedMNCSearchModel
		{
			get
			{
				return ((MNCSearchModel) filteredModel).ObservableViewModel;
			}
		}

		private void synchronizeGUI()
		{
		}

		/// <summary>
		/// The child is bound to the BSP4MNCSearchModel selection at the time it is created. Later
		/// selection changes do not recreate it until commit or rollback clears it.
		/// </summary>
		public WST7ViewDetails4BSP4MNCTransaction getViewDetailsTransaction()
		{
			if (viewDetailsTransaction == null)
			{
				viewDetailsTransaction = new WST7ViewDetails4BSP4MNCTransaction(sellyapp, sellyapp.PresentationModel.BSP4MNCSearchModel.Selected, null, null);
			}
			return viewDetailsTransaction;
		}

		public override ObservableCollection<BSP4MNC> ObservedBrarivanArticleSearchModel
		{
			get
			{
				// This getter and the other delegating properties below create the child
				// transaction on first access.
				return getViewDetailsTransaction().ObservedBrarivanArticleSearchModel;
			}
		}

		public override BSP4MNC ObservedBrarivanArticleSelected
		{
			get
			{
				return getViewDetailsTransaction().ObservedBrarivanArticleSelected;
			}
			set
			{
				getViewDetailsTransaction().ObservedBrarivanArticleSelected = value;
			}
		}

		public ObservableCollection<BrarivanArticle> ObservedBrarivanArticleExtendedSearchModel
		{
			get
			{
				return getViewDetailsTransaction().ObservedBrarivanArticleExtendedSearchModel;
			}
		}

		public BrarivanArticle ObservedBrarivanArticleExtendedSearchSelected
		{
			get
			{
				return getViewDetailsTransaction().ObservedBrarivanArticleExtendedSearchSelected;
			}
			set
			{
				getViewDetailsTransaction().ObservedBrarivanArticleExtendedSearchSelected = value;
			}
		}

		public void OnPropertyChanged(string propertyName)
		{
			// Raised only when subscribers exist; names such as
			// "ObservedCanConfirmCompletedProtocol" must match the property names exactly.
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		public virtual bool doPerformSearch(string asearch, bool extendedSearch, int hkft)
		{
			// Unlike the delegating properties, this does not create the child transaction, so a
			// search before any list access reports false.
			if (viewDetailsTransaction == null)
			{
				return false;
			}
			return viewDetailsTransaction.doPerformSearch(asearch, extendedSearch, hkft);
		}

		/// <summary>
		/// This transaction has no ELL or LKD selection: the getters always return null and the
		/// setters discard the value.
		/// </summary>
		public override com.selriro.brarivan.cloud.beans.LIF ObservedELLSelected
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public override LKD ObservedLKDSelected
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		/// <summary>
		/// Cleared by createTestProtocolXML and set to true only when the completion callback
		/// receives a non-null protocol id.
		/// </summary>
		private bool _observedCanConfirmCompletedProtocol;

		public bool ObservedCanConfirmCompletedProtocol
		{
			get
			{
				return _observedCanConfirmCompletedProtocol;
			}
		}

		/// <summary>
		/// Holds the server-assigned protocol id as a plain string; it is null from submission
		/// until completion.
		/// </summary>
		private string _observedSubmittedProtocolIDAsStr;

		public string ObservedSubmittedProtocolIDAsStr
		{
			get
			{
				return _observedSubmittedProtocolIDAsStr;
			}
		}

		/// <summary>
		/// Clears the previous result and any pending consumer before building, so a new submission
		/// replaces an earlier one. If an exception occurs, it goes to handleException and the
		/// state stays cleared.
		/// </summary>
		public void createTestProtocolXML()
		{
			try
			{
				_observedSubmittedProtocolIDAsStr = null;
				_observedCanConfirmCompletedProtocol = false;
				removeBSP4MNCProtocolCompleteConsumer();
				createTestProtocolXML0();
			}
			catch (Exception ex)
			{
				sellyapp.handleException(ex);
			}
		}

		/// <summary>
		/// Produces foodinspection, containing inspector (usrid, qllid) and protocols. protocols
		/// holds protocol, with a millisecond timestamp, and inside it inspected, which holds
		/// company and recipes/recipe.
		/// </summary>
		private void createTestProtocolXML0()
		{
			XElement prot_xml = new XElement("protocol");
			prot_xml.SetAttributeValue("timestamp", DateTimeHelperClass.CurrentUnixTimeMillis());
			prot_xml.Add(new XElement("inspected", new object[] {new XElement("company", createTestProtocolInspectedCompany()), new XElement("recipes", new XElement("recipe", createTestProtocolInspectedRecipe()))}));

			XElement i_xml = new XElement("inspector");
			i_xml.SetAttributeValue("usrid", sellyapp.UserCredentials.USR_ID.toPlainString());
			i_xml.SetAttributeValue("qllid", sellyapp.UserCredentials.QLL_ID.toPlainString());

			XElement fi_xml = new XElement("foodinspection", new object[] {i_xml, new XElement("protocols", prot_xml)});

			XDocument doc = new XDocument(new XDeclaration("1.0", "ISO-8859-1", "yes"), new object[] {fi_xml});

			// XDocument.Save writes the declaration with the TextWriter's encoding, and a plain
			// StringWriter reports UTF-16. This writer reports ISO-8859-1 so the saved declaration
			// matches the one requested.
			StringWriter stringWriterWithEncoding = new ISO_8859_1_StringWriter();
			doc.Save(stringWriterWithEncoding);
			string trxbody = stringWriterWithEncoding.GetStringBuilder().ToString();

			// The consumer is registered before the request is executed, so it is in place to
			// receive the completed event the request produces.
			registerBSP4MNCProtocolCompleteConsumer(sellyapp.Resources.getString("bsp4mnc_test_protocol_header"), trxbody);

			sellyapp.executeRequest(new DefaultServerEvent(null, ServerEventType4FoodAppConst.BSP4MNC_PROTOCOL_COMPLETED), true);
		}

		/// <summary>
		/// Emits one component per non-null MNC, but only when at least one ingredient matches it.
		/// A component whose only content would be declared additives is dropped, even though its
		/// additives were already computed.
		/// </summary>
		private J2CList<XElement> createTestProtocolMNC()
		{
			J2CList<XElement> mnc_xml = new J2CVector<XElement>();

			foreach (MNC m in sellyapp.PresentationModel.MNCSearchModel.List)
			{
				if (m == null)
				{
					continue;
				}
				J2CList<XElement> bsp4mnc_xml = createTestProtocolBSP4MNC(m);
				J2CList<XElement> da_xml = createTestProtocolBSP4MNCDeclaredAdditives(m);
				if (bsp4mnc_xml.Count > 0)
				{
					XElement mnc_child = new XElement("component");
					mnc_child.SetAttributeValue("id", m.id.toPlainString());
					mnc_child.SetAttributeValue("name", m.Name);
					mnc_child.Add(new XElement("declaredAdditives", da_xml));
					mnc_child.Add(new XElement("ingredients", bsp4mnc_xml));
					mnc_xml.add(mnc_child);
				}
			}
			return mnc_xml;
		}

		/// <summary>
		/// Reuses refreshAdditivesList limited to amnc, so the table can only hold the key amnc.id;
		/// the group list and string are discarded. It returns an empty list when that group has no
		/// additives.
		/// </summary>
		private J2CList<XElement> createTestProtocolBSP4MNCDeclaredAdditives(MNC amnc)
		{
			J2CList<XElement> bsp4_xml = new J2CVector<XElement>();

			Hashtable<BigDecimal, J2CVector<Additive>> hash;
			J2CList<BSP4MNC> bsp_list;
			string crc;

			refreshAdditivesList(amnc, out hash, out bsp_list, out crc);

			if (hash[amnc.id] == null)
			{
				return bsp4_xml;
			}

			foreach (Additive a in hash[amnc.id])
			{
				XElement declAdda = new XElement("declaredAdditive");
				declAdda.SetAttributeValue("id", a.id.ToString());

				declAdda.Add(new XElement("additiveClass", a.additiveClass));
				declAdda.Add(new XElement("additiveName", a.additiveName));
				declAdda.Add(new XElement("additiveShort", a.additiveShort));
				declAdda.Add(new XElement("additiveLabel", a.additiveLabel));
				declAdda.Add(new XElement("additiveInfo", a.additiveInfo));
				declAdda.Add(new XElement("userAdditive", a.userAdditive ? "1" : "0"));
				declAdda.Add(new XElement("additive1WS", a.additive1WS));

				bsp4_xml.add(declAdda);
			}

			return bsp4_xml;
		}

		/// <summary>
		/// Matches ingredients to the component by MncId, as in refreshBSP4MNCSearchModel.
		/// Ingredients with a negative id are marked manual=true and get no wstid or prdid; all
		/// others get manual=false plus those optional ids.
		/// </summary>
		private J2CList<XElement> createTestProtocolBSP4MNC(MNC amnc)
		{
			J2CList<XElement> bsp4_xml = new J2CVector<XElement>();

			foreach (BSP4MNC bspmnc in sellyapp.PresentationModel.BSP4FISearchModel.List)
			{
				if (bspmnc == null)
				{
					continue;
				}
				if (!amnc.id.Equals(bspmnc.MncId))
				{
					continue;
				}

				XElement id_xml = new XElement("ingredient");
				id_xml.SetAttributeValue("id", bspmnc.id.toPlainString());

				id_xml.Add(new XElement("name", bspmnc.Name));
				// bstnr is written only when it is non-empty, whereas group, category, merchant
				// and the pack fields are always written.
				if (!TextUtils.isEmpty(bspmnc.BSTNr))
				{
					id_xml.Add(new XElement("bstnr", bspmnc.BSTNr));
				}
				id_xml.Add(new XElement("group", bspmnc.Group));
				id_xml.Add(new XElement("category", bspmnc.Category));
				id_xml.Add(new XElement("merchant", bspmnc.LIFName));
				id_xml.Add(new XElement("pake", bspmnc.PAKE));
				id_xml.Add(new XElement("paki", bspmnc.PAKI));
				id_xml.Add(new XElement("pake1", bspmnc.PAKE1));

				if (bspmnc.id.longValue() >= 0)
				{
					if (bspmnc.WST0 != null)
					{
						id_xml.Add(new XElement("wstid", bspmnc.WST0.id.toPlainString()));
					}
					if (!TextUtils.isEmpty(bspmnc.PrdIdStr))
					{
						id_xml.Add(new XElement("prdid", bspmnc.PrdIdStr));
					}
					id_xml.SetAttributeValue("manual", false);
				}
				else
				{
					id_xml.SetAttributeValue("manual", true);
				}

				// The complains and allergens wrappers are attached only when the helper has added
				// children, so empty sections never appear in the output.
				XElement complains = new XElement("complains");
				if (createTestProtocolComplaines(complains, bspmnc))
				{
					id_xml.Add(complains);
				}

				// The helper adds its own inner "allergens" element, so the result nests allergens
				// inside allergens.
				XElement allergens = new XElement("allergens");
				if (createTestProtocolAllergens(allergens, bspmnc))
				{
					id_xml.Add(allergens);
				}
				bsp4_xml.add(id_xml);
			}
			return bsp4_xml;
		}

		/// <summary>
		/// Fills the given element with a trimmed remark, the complained attributes and the
		/// complained allergens, each only when present. It returns true if anything was added and
		/// false for a null bean. It is used for each ingredient and for the recipe-level
		/// declaration errors.
		/// </summary>
		private bool createTestProtocolComplaines(XElement bsp4mncChild, BSP4MNC absp)
		{
			if (absp == null)
			{
				return false;
			}

			bool xmlcreated = false;

			J2CList<XElement> attributes_xml = createTestProtocolComplainedAttributes(absp);
			J2CList<XElement> complainedAllergens_xml = createTestProtocolComplainedAllergens(absp);

			if (!TextUtils.isEmpty(absp.ComplainRemark))
			{
				bsp4mncChild.Add(new XElement("remark", absp.ComplainRemark.Trim()));

				xmlcreated |= true;
			}

			if (attributes_xml.Count > 0)
			{
				bsp4mncChild.Add(new XElement("attributes", attributes_xml));

				xmlcreated |= true;
			}

			if (complainedAllergens_xml.Count > 0)
			{
				bsp4mncChild.Add(new XElement("allergens", complainedAllergens_xml));

				xmlcreated |= true;
			}

			return xmlcreated;
		}

		/// <summary>
		/// Writes the ingredient's checked PRD0 allergens and reports whether any were written.
		/// </summary>
		private bool createTestProtocolAllergens(XElement allergenChild, BSP4MNC absp)
		{
			bool xmlcreated = false;

			J2CList<XElement> allergens_xml = createTestProtocolAllergens(absp.PRD0);

			if (allergens_xml.Count > 0)
			{
				allergenChild.Add(new XElement("allergens", allergens_xml));

				xmlcreated |= true;
			}

			return xmlcreated;
		}

		/// <summary>
		/// Checks complaint attribute slots 1 through 4 and names each one from a resource string.
		/// For example, complaints on slots 2 and 4 yield two elements with ids "2" and "4".
		/// </summary>
		private J2CList<XElement> createTestProtocolComplainedAttributes(BSP4MNC absp)
		{
			J2CList<XElement> att_xml = new J2CVector<XElement>();
			for (int i = 1; i <= 4; i++)
			{
				if (absp.hasAttributeBeenComplained(i))
				{
					XElement a = new XElement("attribute");
					a.SetAttributeValue("id", i.ToString());
					a.SetAttributeValue("complained", true);

					switch (i)
					{
						case 1:
							a.SetAttributeValue("name", sellyapp.Resources.getString("action_menu_plb_ins_complain_nutrients_chkbox"));
							break;
						case 2:
							a.SetAttributeValue("name", sellyapp.Resources.getString("action_menu_plb_ins_complain_allergens_chkbox"));
							break;
						case 3:
							a.SetAttributeValue("name", sellyapp.Resources.getString("action_menu_plb_ins_complain_additives_chkbox"));
							break;
						case 4:
							a.SetAttributeValue("name", sellyapp.Resources.getString("action_menu_plb_ins_complain_allergenscode_chkbox"));
							break;
					}

					att_xml.add(a);
				}
			}
			return att_xml;
		}

		private J2CList<XElement> createTestProtocolComplainedAllergens(BSP4MNC absp)
		{
			if (absp.PrdxComplainedAllergens == null)
			{
				return new J2CVector<XElement>();
			}
			// Uses the same checked-allergen rendering as the declared allergens, applied to the
			// complained PRD.
			return createTestProtocolAllergens(absp.PrdxComplainedAllergens);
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
		/// Only allergens marked Checked are emitted, with their id and short name; each entry is
		/// cast to Allergen.
		/// </summary>
		private J2CList<XElement> createTestProtocolAllergens(J2CList<PRDAttribute> allergens)
		{
			J2CList<XElement> all_xml = new J2CVector<XElement>();

			if (allergens == null)
			{
				return all_xml;
			}

			foreach (PRDAttribute pra in allergens)
			{
				if (pra == null)
				{
					continue;
				}

				if (((Allergen)pra).Checked)
				{
					XElement all_child = new XElement("allergen");
					all_child.SetAttributeValue("id", ((Allergen)pra).id);
					all_child.SetAttributeValue("name", ((Allergen)pra).shortName);
					all_xml.add(all_child);
				}
			}
			return all_xml;
		}

		private J2CList<XElement> createTestProtocolInspectedCompany()
		{
			J2CList<XElement> ic_xml = new J2CVector<XElement>();
			// Every company and contact field comes straight from stored preferences, in the order
			// name, street, zip, city, then contact.
			ic_xml.add(new XElement("name", sellyapp.getPreference("i.foodapp.bsp4mnc.controlled.company.name")));
			ic_xml.add(new XElement("street", sellyapp.getPreference("i.foodapp.bsp4mnc.controlled.company.str")));
			ic_xml.add(new XElement("zip", sellyapp.getPreference("i.foodapp.bsp4mnc.controlled.company.zip")));
			ic_xml.add(new XElement("city", sellyapp.getPreference("i.foodapp.bsp4mnc.controlled.company.city")));
			ic_xml.add(new XElement("contact", new object[] {new XElement("firstname", sellyapp.getPreference("i.foodapp.bsp4mnc.controlled.company.ap.fn")), new XElement("lastname", sellyapp.getPreference("i.foodapp.bsp4mnc.controlled.company.ap.ln")), new XElement("phone", sellyapp.getPreference("i.foodapp.bsp4mnc.controlled.company.ap.tel")), new XElement("email", sellyapp.getPreference("i.foodapp.bsp4mnc.controlled.company.ap.email"))}));
			return ic_xml;
		}

		private sealed class ISO_8859_1_StringWriter : System.IO.StringWriter
		{
			public override Encoding Encoding
			{
				get
				{
					return System.Text.Encoding.GetEncoding("ISO-8859-1");
				}
			}
		}

		/// <summary>
		/// The recipe element holds its name, optional recipe-level complaints, components and
		/// history, in that order.
		/// </summary>
		private J2CList<XElement> createTestProtocolInspectedRecipe()
		{
			J2CList<XElement> ir_xml = new J2CVector<XElement>();
			ir_xml.add(new XElement("name", sellyapp.getPreference("i.foodapp.bsp4mnc.controlled.meal.name")));

			XElement complains = new XElement("complains");
			if (createTestProtocolComplaines(complains, sellyapp.PresentationModel.BSP4MNCDeclarationErrorsOnMenu))
			{
				ir_xml.add(complains);
			}

			ir_xml.add(new XElement("components", createTestProtocolMNC()));
			ir_xml.add(new XElement("history", createTestProtocolHistory()));
			return ir_xml;
		}

		private J2CList<XElement> createTestProtocolHistory()
		{
			J2CList<XElement> h_xml = new J2CVector<XElement>();
			// Report entries are written in list order, and null entries are skipped.
			for (int i = 0; i < sellyapp.PresentationModel.BSP4MNCReport.Count; i++)
			{
				IfBSP4MNCReportEntry e = sellyapp.PresentationModel.BSP4MNCReport.get(i);
				if (e == null)
				{
					continue;
				}
				XElement e_xml = new XElement("event");
				e_xml.SetAttributeValue("type", e.EntryType.ToString());
				// The invariant short time pattern gives hours and minutes only, so events keep no
				// date or seconds.
				e_xml.SetAttributeValue("when", e.When.ToString(System.Globalization.DateTimeFormatInfo.InvariantInfo.ShortTimePattern));
				e_xml.Add(new XElement("message", e.Message));

				// Entries tied to an ingredient carry its id, linking the event to the matching
				// ingredient element under components.
				if (e.Bean != null)
				{
					XElement b_xml = new XElement("ingredient");
					b_xml.SetAttributeValue("id", e.Bean.id.toPlainString());
					e_xml.Add(b_xml);
				}
				h_xml.add(e_xml);
			}
			return h_xml;
		}

		/// <summary>
		/// Removes the consumer first, so each submission is completed at most once. A null id
		/// changes nothing else, and the confirm flag stays false.
		/// </summary>
		public void onBSP4MNCProtocolConsumerCompleted(BigDecimal asmmid)
		{
			try
			{
				removeBSP4MNCProtocolCompleteConsumer();

				if (asmmid == null)
				{
					return;
				}

				_observedCanConfirmCompletedProtocol = true;
				_observedSubmittedProtocolIDAsStr = asmmid.toPlainString();

				string logmsg = sellyapp.Resources.getString("action_mnc_submit_test_protocol_log");
				// Both entries are inserted at index 0, so the completed message ends up above the
				// general message at the top of the report.
				sellyapp.PresentationModel.BSP4MNCReport.Insert(0, new BSP4MNCReportEntryGeneralMessage(logmsg));

				string logmsg2 = sellyapp.Resources.getString("bsp4mnc_test_protocol_completed_log");
				sellyapp.PresentationModel.BSP4MNCReport.Insert(0, new BSP4MNCReportCompletedMessage(logmsg2));

				sellyapp.PresentationModel.BSP4MNCReportCompleted = new Nullable<bool>(true);

				// Raised after both backing fields are set, so listeners read consistent values.
				OnPropertyChanged("ObservedCanConfirmCompletedProtocol");
				OnPropertyChanged("ObservedSubmittedProtocolIDAsStr");

				// Passes this name to the child transaction's change notification after each
				// successful completion.
				getViewDetailsTransaction().OnPropertyChanged("onNotifyPRDXChanged");
			}
			catch (Exception ex)
			{
				sellyapp.handleException(ex);
			}
		}
	}
}
