/*
 * Turns a server response into the supplier-list search model. The constructor declares the
 * response properties it wants, and getResponseProperties writes a fixed mode value into the first
 * one before delegating to the base class. executeResponse reads the returned slots by position,
 * resolves the selected supplier, clears the model with it, and adds the rebuilt entries along
 * with a catch-all entry. The model is notified on every path, including empty data and errors.
 */
using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.lists;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.model;
using com.selriro.brarivan.j2pcl.math;
using com.selriro.brarivan.j2pcl.util;
using weldedex.brarivan.toolkit;
using weldedex.brarivan.transfer;
namespace com.selriro.brarivan.cloud.consumer
{



	public class EKL0Consumer : DataConsumer
	{

		private readonly FoodApp sellyapplet;

		public EKL0Consumer (FoodApp app)
		{
			sellyapplet = app;

			// executeResponse reads these slots by position, so reordering or inserting entries
			// here shifts every index used there; slot 0 carries the mode value written in
			// getResponseProperties.
			base.fieldDefaultResponseProperties = new Property[] { new Property("ENVIRONMENT", TypeHelper.TYPEOF_S, "TOGGLE_EKLMODE_MOBILE"), new Property("EKL", TypeHelper.TYPEOF_S_A, "EKL_ID"), new Property("EKL", TypeHelper.TYPEOF_S_A, "EKL_NAME"), new Property("EKL", TypeHelper.TYPEOF_S_A, "EKL_SORT"), new Property("EKL", TypeHelper.TYPEOF_S, "EKL_ID"), new Property("SUPPLIER", TypeHelper.TYPEOF_S, "LIF_ID_ALL"), new Property("SUPPLIER", TypeHelper.TYPEOF_S, "ZLF_ID_ALL") };
			base.fieldResponseProperties = new Property[base.fieldDefaultResponseProperties.Length];
		}

		public override void executeResponse ()
		{

			EKL0SearchModel model = sellyapplet.PresentationModel.EKL0SearchModel;
			try {
				BigDecimal[] ido = FoodAppUtils.getBigDecimalArray (base.fieldResponseProperties [1].Value);
				string[] name = (string[])base.fieldResponseProperties [2].Value;
				BigDecimal[] sort = FoodAppUtils.getBigDecimalArray (base.fieldResponseProperties [3].Value);
				BigDecimal liefIdAll = FoodAppUtils.getBigDecimal (base.fieldResponseProperties [4].Value);
				BigDecimal zulieferIdAll = FoodAppUtils.getBigDecimal (base.fieldResponseProperties [5].Value);
				BigDecimal eid = FoodAppUtils.getBigDecimal (base.fieldResponseProperties [6].Value);
				// Slots 5 and 6 are resolved against the current ELL model list, and the model is
				// cleared with that supplier before the entries are checked, so an empty response
				// still clears with it.
				LIF selectedSupplier = LIF.instance (zulieferIdAll, eid, sellyapplet.PresentationModel.ELLSearchModel.List);
				model.clear (selectedSupplier);
				if (ido == null || ido.Length == (0)) {
					return;
				}
				J2CVector<EKL> found = new J2CVector<EKL> ();
				// The catch-all entry uses only the id from slot 4; every other field stays null
				// or zero.
				EKL allEklSearch = new EKL (liefIdAll, null, null, null, null, null, null, null, 0, null, null, null);
				for (int i = (0); i < ido.Length; i++) {
					// Entries equal to FoodAppConstant.eklIdDyn4DiffList are left out. name and
					// sort are indexed in step with ido, so shorter arrays throw; the exception
					// goes to handleException and the model stays cleared.
					if (!(FoodAppConstant.eklIdDyn4DiffList.Equals (ido [i]))) {
						found.Add (new EKL (ido [i], name [i], sort [i], null, null, null, null, null, 0, null, null, null));
					}
				}
				model.addAll (found, allEklSearch, selectedSupplier);
			} catch (System.Exception e) {
				sellyapplet.handleException (e);
			} finally {
				model.notifyDataHasChanged ();
			}
		}

		public override Property[] getResponseProperties (bool datarequestahead)
		{
			base.fieldDefaultResponseProperties[0].Value = "MODE_EKL_SELLYPING20";
			return base.getResponseProperties (datarequestahead);
		}

	}










}
