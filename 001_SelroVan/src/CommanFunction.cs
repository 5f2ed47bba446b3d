using System;

namespace SelroVan
{
    public static class CommanFunction
    {
        public static string HTMLFromRtf(string rtf)
        {
            throw new NotImplementedException();
        }
    }
}
