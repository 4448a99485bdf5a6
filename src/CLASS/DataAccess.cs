using System.Configuration;
using System.Data.SqlClient;

namespace DAL { }
namespace DAL_DataAccess { }

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    // The program's connections, each built from its connection string in App.config.
    public class DataLAccess
    {
        public SqlConnection SqlCon { get; private set; }

        public void CreateConnection()
        {
            SqlCon = new SqlConnection(ConfigurationManager.ConnectionStrings[GetType().Name].ConnectionString);
        }
    }

    public class DataGAccess : DataLAccess { }

    public class DataMYSAccess : DataLAccess { }
}
