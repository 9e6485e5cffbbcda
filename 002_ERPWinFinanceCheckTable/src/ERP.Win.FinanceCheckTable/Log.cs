/*
 * Empty class with only a parameterless constructor and no members.
 */
namespace ERP.Win.FinanceCheckTable
{
    class Log
    {
        public Log()
        {
        }
    }
}
