using System;

namespace FSEINI.Access.Models
{
    /// <summary>
    /// Object containing the Institution information
    /// </summary>
    public class Institution
    {
        #region local_fields
        /// <summary>
        /// Both fields stay null until set.
        /// </summary>
        private string name;
        private string identifier;
        #endregion
        #region properties

        /// <summary>
        /// String containing institution's name
        /// </summary>
        public string Name { get => name; set => name = value; }

        /// <summary>
        /// String containing institution's identifier
        /// </summary>
        public string Identifier { get => identifier; set => identifier = value; }
        #endregion

        #region Constructors

        /// <summary>
        /// Leaves name and identifier null.
        /// </summary>
        public Institution() : base()
        {
            
        }
        #endregion Constructors
    }
}
