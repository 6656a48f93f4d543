/*
 * Response-side contract: create response properties, execute the response, and exchange the
 * properties as Property arrays, with setting starting from a given position.
 */
using System;

using weldedex.brarivan.transfer;

namespace weldedex.brarivan.transfer
{
    public interface IfDataConsumer 
    {

    
        void createResponseProperties();

   
        void executeResponse();

    
        Property[] getResponseProperties(Boolean datarequestahead);


        int setResponseProperties(Property[] props, int startpos);
   }

}
