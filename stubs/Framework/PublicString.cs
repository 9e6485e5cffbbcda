// Stand-in for the Romens framework's signed-in operator (Romens.Common.PublicString): the program's start
// fills it from its settings.
namespace Romens.Common
{
    public class OperatorInfo
    {
        public string userGuid = "";
        public string userCode = "";
        public string userName = "";
        public string orgGuid = "";
        public string orgCode = "";
        public string orgName = "";
        public string facadeURL = "";
        public Romens.RCP.NET.emLinkType linkType;
        public string DBType = "SQLSERVER";
    }

    public static class PublicString
    {
        private static OperatorInfo operatorInfo = new OperatorInfo();

        public static OperatorInfo OperatorInfo
        {
            get { return operatorInfo; }
            set { operatorInfo = value; }
        }

        public static string UserGuid
        {
            get { return operatorInfo.userGuid; }
            set { operatorInfo.userGuid = value; }
        }
    }
}
