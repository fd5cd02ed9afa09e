using System.Collections.Generic;

namespace QUABETO.MOBILE_COMMON
{
    //Request entity class containing the List<string> of parameters
    public class QueryRequest
    {
        //List of string for the parameters
        public List<string> param { get; set; }

    }
}
