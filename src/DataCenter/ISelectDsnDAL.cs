/*
 * Declares a lookup of the SDKDsn record for a given cinema link id.
 */
using IXDENIA.Models.Base;

namespace IXDENIA.DAL.DataCenter
{
    public interface ISelectDsnDAL
    {
        SDKDsn GetBy(string connstring, string cinemaLinkId);
    }
}
