/*
 * Declares one call that writes a log entry with order, token, function name, input and output,
 * and reports success as a bool.
 */
namespace IXDENIA.DAL.Cinemas
{
    public interface ILoggerDAL
    {
        bool AddLog(string connstring,string id,string locationCd,string orderNo, string token,string functionName,string input, string output);
    }
}
