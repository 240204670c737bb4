/*
 * Holds a mutable pair of an integer id and a text label; ScreeningRecord uses this type for its
 * Region property.
 */
namespace App.Caching
{
    class KeyValueRecord
    {
        #region Properties
        int _id;
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }
        #endregion
        #region Properties
        string _label;
        public string Label
        {
            get { return _label; }
            set { _label = value; }
        }
        #endregion
    }

}
