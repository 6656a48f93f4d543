/*
 * Compares the server's login state with the app's stored credentials, clears them when they do
 * not match, then calls back.
 */
namespace com.selriro.brarivan.cloud.consumer
{
	using System;
	using com.selriro.brarivan.app.model;
	using com.selriro.brarivan.cloud.app;
	using Property = weldedex.brarivan.transfer.Property;
	using DataConsumer = weldedex.brarivan.toolkit.DataConsumer;

	/// <summary>
	/// This data consumer works ONLY for response data!
	/// </summary>
	public sealed class CheckCredentialsConsumer : DataConsumer
	{
		public interface Callback
		{
			void onConsumerExecuted();
		}

		private readonly FoodApp sellyapplet;
		private readonly Callback callback;

		public CheckCredentialsConsumer(FoodApp app, Callback callback)
		{
			this.sellyapplet = app;
			this.callback = callback;

			fieldDefaultResponseProperties = new Property[] {new Property("CUSTOMER_SELLYORDER", TypeHelper.TYPEOF_S, "USERNAME"), new Property("CUSTOMER_SELLYORDER", TypeHelper.TYPEOF_B_N, "LOGGED_ON"), new Property("CUSTOMER_SELLYORDER", TypeHelper.TYPEOF_B_N, "REGISTERED"), new Property("SORTIMENT", TypeHelper.TYPEOF_S, "ART_SEARCH")};
			fieldResponseProperties = new Property[fieldDefaultResponseProperties.Length];
		}

		public override void executeResponse()
		{
			try
			{
				string username = (string)fieldResponseProperties[0].Value;
				// These flags are nullable. A null value does not count as true below, so it leads
				// to clearing the credentials.
				bool? loggedOn = (bool?)fieldResponseProperties[1].Value;
				bool? registered = (bool?)fieldResponseProperties[2].Value;
				string Searchitem = (string) fieldResponseProperties[3].Value;


				if (loggedOn == true && registered == true)
				{
					// Built from the server's username and the writer's default host. A different
					// user or host clears the stored credentials.
					UserCredentials othercred = new UserCredentials(username, null, true, sellyapplet.ServletWriter.defaultHost);
					//this situation only happens when a session of another user is running, simply logout then
					if(!othercred.Equals(sellyapplet.UserCredentials))
					{
						sellyapplet.clearUserCredentials();
					}
				}
				else
				{
					// Reached when either flag is false or null.
					sellyapplet.clearUserCredentials();
				}
			}
			catch(Exception ex)
			{
				sellyapplet.handleException(ex);
			}
			finally
			{
				// The callback runs even after an exception, and it may be null.
				if (callback != null)
				{
					callback.onConsumerExecuted();
				}
			}
		}
	}
}
