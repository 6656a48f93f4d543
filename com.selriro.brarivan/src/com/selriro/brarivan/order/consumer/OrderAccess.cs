/*
 * Handles the server's response to a login or access request. The constructor declares which
 * service properties the response must carry. executeResponse reads them by position, decides
 * whether the user is logged on, and stores auto-login preferences and user credentials in the
 * app. It then passes host URLs, the recommended version and the login outcome to the app. Any
 * failure in that path goes to the app's exception handler instead of escaping.
 */
using System;
using com.selriro.brarivan.app.common;
using com.selriro.brarivan.app.model;
using weldedex.brarivan.toolkit;
using weldedex.brarivan.transfer;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.model;
using com.selriro.brarivan.j2pcl.math;

namespace com.selriro.brarivan.order.consumer
{
    public class OrderAccess<E> : DataConsumer where E : BrarivanPresentationInterface
    {
        private readonly BrarivanApp<E> sellyapplet;

        /// <summary>
        /// Keeps the app, which is both the source of preferences and the receiver of every result
        /// of this consumer.
        /// </summary>
        public OrderAccess(BrarivanApp<E> sellyapplet)
        {
            this.sellyapplet = sellyapplet;
            // The order of this array fixes the indices executeResponse reads, from 0 for
            // MAXTRIALS_EXCEEDED to 22 for LOGIN_USR_ID, so adding, removing or moving an entry
            // means changing those indices too.
            fieldDefaultResponseProperties = new Property[]{new Property("CUSTOMER_SELLYORDER", TypeHelper.TYPEOF_B_N, "MAXTRIALS_EXCEEDED"), new Property("CUSTOMER_SELLYORDER", TypeHelper.TYPEOF_S, "USERNAME"), new Property("CUSTOMER_SELLYORDER", TypeHelper.TYPEOF_B_N, "LOGGED_ON"), new Property("CUSTOMER_SELLYORDER", TypeHelper.TYPEOF_B_N, "REGISTERED"), new Property("ENVIRONMENT", TypeHelper.TYPEOF_S, "ENV_MODULEFOOTNOTE"), new Property("CUSTOMER_SELLYORDER", TypeHelper.TYPEOF_S, "ENCRYPTEDPWD"), new Property("ENVIRONMENT", TypeHelper.TYPEOF_S, "ENV_BASELINE"), new Property("ENVIRONMENT", TypeHelper.TYPEOF_S, "_brarivan.app.defaulturl.sellyreport"), new Property("ENVIRONMENT", TypeHelper.TYPEOF_S, "_brarivan.app.defaulturl.prins"), new Property("CUSTOMER_SELLYORDER", TypeHelper.TYPEOF_S, "USR_FIRSTNAME"), new Property("CUSTOMER_SELLYORDER", TypeHelper.TYPEOF_S, "USR_LASTNAME"), new Property("ENVIRONMENT", TypeHelper.TYPEOF_S, "_brarivan.app.ping.version.code.recommended"), new Property("CUSTOMER_SELLYORDER", TypeHelper.TYPEOF_S_A, "S4U_S4U_ID"), new Property("CUSTOMER_SELLYORDER", TypeHelper.TYPEOF_S_A, "S4U_APP_CODE"), new Property("CUSTOMER_SELLYORDER", TypeHelper.TYPEOF_S_A, "S4U_SVC_NAME"), new Property("CUSTOMER_SELLYORDER", TypeHelper.TYPEOF_S_A, "S4U_SVC_ID"), new Property("CUSTOMER_SELLYORDER", TypeHelper.TYPEOF_S_A, "S4U_S4U_0F"), new Property("CUSTOMER_SELLYORDER", TypeHelper.TYPEOF_L_A, "S4U_S4U_BEGV"), new Property("CUSTOMER_SELLYORDER", TypeHelper.TYPEOF_L_A, "S4U_S4U_ENDV"), new Property("CUSTOMER_SELLYORDER", TypeHelper.TYPEOF_S_A, "S4U_USR_ID_S"), new Property("CUSTOMER_SELLYORDER", TypeHelper.TYPEOF_S_A, "S4U_QLL_ID"), new Property("CUSTOMER_SELLYORDER", TypeHelper.TYPEOF_S, "LOGIN_QLL_ID"), new Property("CUSTOMER_SELLYORDER", TypeHelper.TYPEOF_S, "LOGIN_USR_ID") };
            // Sized to match the declared properties but left with null entries; it must be filled
            // before executeResponse runs, or reading .Value throws and the exception goes to
            // handleException.
            fieldResponseProperties = new Property[fieldDefaultResponseProperties.Length];
        }

        /// <summary>
        /// Reads all response values, resolves the login and pushes the results into the app; casts
        /// use the declared types, so a value of another type throws InvalidCastException, which
        /// the catch below handles.
        /// </summary>
        public override void executeResponse()
        {
            try
            {
                /*
				 * server-provided property with service="CUSTOMER_SELLYORDER", property="MAXTRIALS_EXCEEDED"
				 */
                bool? MAXTRIALS_EXCEEDED = (bool?) fieldResponseProperties[0].Value;
                /*
				 * server-provided property with service="CUSTOMER_SELLYORDER", property="USERNAME"
				 */
                string USERNAME = (string) fieldResponseProperties[1].Value;
                /*
				 * server-provided property with service="CUSTOMER_SELLYORDER", property="LOGGED_ON"
				 */
                bool? LOGGED_ON = (bool?) fieldResponseProperties[2].Value;
                /*
				 * server-provided property with service="CUSTOMER_SELLYORDER", property="REGISTERED"
				 */
                bool? REGISTERED = (bool?) fieldResponseProperties[3].Value;
                /*
				 * server-provided property with service="ENVIRONMENT", property="ENV_MODULEFOOTNOTE"
				 */
                string ENV_MODULEFOOTNOTE = (string) fieldResponseProperties[4].Value;
                /*
				 * server-provided property with service="CUSTOMER_SELLYORDER", property="ENCRYPTEDPWD"
				 */
                string ENCRYPTEDPWD = (string) fieldResponseProperties[5].Value;
                /*
				 * server-provided property with service="ENVIRONMENT", property="ENV_BASELINE"
				 */
                string ENV_BASELINE = (string) fieldResponseProperties[6].Value;
                /*
				 * server-provided property with service="ENVIRONMENT", property="_brarivan.app.defaulturl.sellyreport"
				 */
                string _brarivan_app_defaulturl_report = (string) fieldResponseProperties[7].Value;
                /*
				 * server-provided property with service="ENVIRONMENT", property="_brarivan.app.defaulturl.prins"
				 */
                string _brarivan_app_defaulturl_prins = (string) fieldResponseProperties[8].Value;
                /*
				 * server-provided property with service="CUSTOMER_SELLYORDER", property="USR_FIRSTNAME"
				 */
                string USR_FIRSTNAME = (string) fieldResponseProperties[9].Value;
                /*
				 * server-provided property with service="CUSTOMER_SELLYORDER", property="USR_LASTNAME"
				 */
                string USR_LASTNAME = (string) fieldResponseProperties[10].Value;
                /*
				 * server-provided property with service="ENVIRONMENT", property="_brarivan.app.ping.version.code.recommended"
				 */
                string _brarivan_app_ping_version_code_recommended = (string) fieldResponseProperties[11].Value;
                /*
				 * server-provided property with service="CUSTOMER_SELLYORDER", property="S4U_S4U_ID"
				 */
                BigDecimal[] S4U_S4U_ID = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[12].Value);
                /*
				 * server-provided property with service="CUSTOMER_SELLYORDER", property="S4U_APP_CODE"
				 */
                string[] S4U_APP_CODE = (string[]) fieldResponseProperties[13].Value;
                /*
				 * server-provided property with service="CUSTOMER_SELLYORDER", property="S4U_SVC_NAME"
				 */
                string[] S4U_SVC_NAME = (string[]) fieldResponseProperties[14].Value;
                /*
				 * server-provided property with service="CUSTOMER_SELLYORDER", property="S4U_SVC_ID"
				 */
                BigDecimal[] S4U_SVC_ID = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[15].Value);
                /*
				 * server-provided property with service="CUSTOMER_SELLYORDER", property="S4U_S4U_0F"
				 */
                BigDecimal[] S4U_S4U_0F = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[16].Value);
                /*
				 * server-provided property with service="CUSTOMER_SELLYORDER", property="S4U_S4U_BEGV"
				 */
                long[] S4U_S4U_BEGV = ((long[]) fieldResponseProperties[17].Value);
                /*
				 * server-provided property with service="CUSTOMER_SELLYORDER", property="S4U_S4U_ENDV"
				 */
                long[] S4U_S4U_ENDV = ((long[]) fieldResponseProperties[18].Value);
                /*
				 * server-provided property with service="CUSTOMER_SELLYORDER", property="S4U_USR_ID_S"
				 */
                BigDecimal[] S4U_USR_ID_S = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[19].Value);
                /*
				 * server-provided property with service="CUSTOMER_SELLYORDER", property="S4U_QLL_ID"
				 */
                BigDecimal[] S4U_QLL_ID = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[20].Value);
                /*
				 * server-provided property with service="CUSTOMER_SELLYORDER", property="LOGIN_QLL_ID"
				 */
                BigDecimal LOGIN_QLL_ID = FoodAppUtils.makeId((string) fieldResponseProperties[21].Value);
                /*
				 * server-provided property with service="CUSTOMER_SELLYORDER", property="LOGIN_USR_ID"
				 */
                BigDecimal LOGIN_USR_ID = FoodAppUtils.makeId((string) fieldResponseProperties[22].Value);
                // Becomes true only in the branch where the server reports the user both logged on
                // and registered.
                bool logged_on = false;
                // Lowercased user name, or null when the server sent none; the stored auto-login
                // user is saved from this value, not from USERNAME.
                string normalized_login = !string.IsNullOrEmpty(USERNAME) ? USERNAME.ToLower() : null;
                // Empty password strings are treated like a missing one, so later checks only have
                // to test for null or empty.
                string normalized_pwd = !string.IsNullOrEmpty(ENCRYPTEDPWD) ? ENCRYPTEDPWD : null;

                // Falls back to the stored auto-login user only for the name shown to the app;
                // normalized_login was taken before this, so the fallback is never written back as
                // a preference or credential.
                string _autologin_usr = sellyapplet.getPreference("autologin.usr");
                if (string.IsNullOrEmpty(USERNAME) && !string.IsNullOrEmpty(_autologin_usr))
                {
                    USERNAME = _autologin_usr;
                }
                // Drops any saved password on every response; it is saved again only when login
                // succeeds with auto-login checked.
                if (sellyapplet.getPreference("autologin.pwd") != null)
                {
                    sellyapplet.removePreference("autologin.pwd");
                }
                // Both flags must be true; a null bool? counts as false here, so a missing value
                // means not logged on.
                if (LOGGED_ON == true && REGISTERED == true)
                {
                    S4U[] S4Us = null;
                    // The S4U arrays are parallel, so entry ii of each belongs together; the loop
                    // runs over S4U_S4U_ID.Length, so every other array must be at least that long
                    // or an exception reaches handleException. For example, with two IDs, S4U 0
                    // and S4U 1 take index 0 and index 1 of each array.
                    if (S4U_S4U_ID != null)
                    {
                        S4Us = new S4U[S4U_S4U_ID.Length];
                        for (int ii = 0; ii < S4U_S4U_ID.Length; ii++)
                        {
                            S4Us[ii] = new S4U(S4U_S4U_ID[ii], S4U_APP_CODE[ii], S4U_SVC_NAME[ii], S4U_SVC_ID[ii], S4U_S4U_0F[ii], S4U_S4U_BEGV[ii], S4U_S4U_ENDV[ii], S4U_USR_ID_S[ii], S4U_QLL_ID[ii]);
                        }
                    }
                    logged_on = true;
                    // Saves the checkbox state as the text "true" or "false" on every successful
                    // login.
                    sellyapplet.putPreference("autologin.enabled", (sellyapplet.AutoLoginChecked) ? "true" : "false");
                    // Saves an empty string instead of null when no user name came back.
                    sellyapplet.putPreference("autologin.usr", !string.IsNullOrEmpty(normalized_login) ? normalized_login : "");
                    if (sellyapplet.AutoLoginChecked)
                    {
                        // Saves the password only when auto-login is checked; otherwise the
                        // removal above stays in effect.
                        sellyapplet.putPreference("autologin.pwd", !string.IsNullOrEmpty(normalized_pwd) ? normalized_pwd : "");
                    }
                    // Credentials need both name and password, so a login without either keeps the
                    // S4U list, names and IDs out of the stored credentials.
                    if (!string.IsNullOrEmpty(normalized_login) && !string.IsNullOrEmpty(normalized_pwd))
                    {
                        // Registers the credentials for the writer's default host; the returned
                        // object then receives the person's names, the S4U list (null when no IDs
                        // came back) and the two IDs.
                        UserCredentials lastlogin = sellyapplet.setUserCredentials(normalized_login, normalized_pwd, true, sellyapplet.ServletWriter.defaultHost);
                        lastlogin.PerFirst = USR_FIRSTNAME;
                        lastlogin.PerLast = USR_LASTNAME;
                        lastlogin.Services4Usr = S4Us;
                        lastlogin.QLL_ID = LOGIN_QLL_ID;
                        lastlogin.USR_ID = LOGIN_USR_ID;
                    }
                }
                // Stores the client IDs only when both forms exist, so the two preferences stay in
                // step.
                if (sellyapplet.ServletWriter.ucid != null && sellyapplet.ServletWriter.ucid64 != null)
                {
                    sellyapplet.putPreference("app.ucid", sellyapplet.ServletWriter.ucid);
                    sellyapplet.putPreference("app.ucid.64", sellyapplet.ServletWriter.ucid64);
                }
                // These are set whatever the login outcome and may be null when the server did not
                // send them.
                sellyapplet.PrinsHost = _brarivan_app_defaulturl_prins;
                sellyapplet.ReportHost = _brarivan_app_defaulturl_report;
                sellyapplet.setRecommendedVersionCode(_brarivan_app_ping_version_code_recommended);
                // MAXTRIALS_EXCEEDED.Value throws InvalidOperationException when the server sent
                // no value, and that also ends in handleException.
                sellyapplet.onUsrAccess(logged_on, MAXTRIALS_EXCEEDED.Value, USERNAME, ENV_BASELINE, ENV_MODULEFOOTNOTE);
            }
            catch (Exception e)
            {
                // Any cast, index or null failure above ends here, so none of the steps after the
                // failing one run.
                sellyapplet.handleException(e);
            }
        }
    }
}
