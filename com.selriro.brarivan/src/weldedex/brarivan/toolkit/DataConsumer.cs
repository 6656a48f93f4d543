using System;
using weldedex.brarivan.transfer;

namespace weldedex.brarivan.toolkit
{
    
    public abstract class DataConsumer : IfDataConsumer
	{
        public String fieldROReference;

        public String fieldRequestParam;

        /// <summary>
        /// the finally instantiated responseProperties execute the responseProvider and uses responseProperty
        /// </summary>
        protected internal Property[] fieldResponseProperties;
		
		/// <summary>
		/// the formally instantiated responseProperties for the transferContainer requestAhead
		/// </summary> 
		protected internal Property[] fieldDefaultResponseProperties;
		
		// ----------------------------------------------------------------------
		// ------------------ IfTransferContainerOperationProvider--------------
		// ----------------------------------------------------------------------
		
		/// <summary>
		/// DataConsumer supports the gathering of the responseProperties by the ApplicationLoader
		/// </summary>
		public DataConsumer()
		{
		}
		
        public void createResponseProperties()
		{
		}
		
        public virtual Property[] getResponseProperties(bool datarequestahead)
		{
			/// the default returns the default responseProperties without a response
			/// @pram boolean true if the default properties for data request ahead
			return fieldDefaultResponseProperties;
		}

		// ----------------------------------------------------------------------
		// --------------------- on ApplicationLoader initialization -------------
		// ----------------------------------------------------------------------
		
        public int setResponseProperties(Property[] props, int startpos)
		{
			/// the ApplicationLoader copies the necessary response properties to the granted property
			/// afetr the transfer back is completed.
			/// @return int the number of copied element
			/// 
			if (fieldResponseProperties == null)
			{
				return 0;
			}
			int i;
			for (i = 0; i < fieldResponseProperties.Length; i++)
			{
				fieldResponseProperties[i] = props[startpos + i];
			}
			
			return i;
		}

		// ----------------------------------------------------------------------
		// -------- on provide -- executed by OperationProvider ---------
		// ----------------------------------------------------------------------
		
        public abstract void executeResponse(); 
		
    }
}
