using Utility;

namespace MilleBridge.DBModel
{
    /// <summary>Checker of the column lengths of the host database tables; callers only create it.</summary>
    public class MilleModelLenght
    {
        private readonly DBConnectionParams _connectionParams;

        public MilleModelLenght(DBConnectionParams connectionParams)
        {
            _connectionParams = connectionParams;
        }
    }
}
