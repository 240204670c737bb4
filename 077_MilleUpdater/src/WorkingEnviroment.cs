/*
 * Carries an IsCatalogoInstallato flag and a DBCP connection-parameter object, with no logic of
 * its own.
 */
using System;
using Utility;

namespace MilleUpdater
{
    class WorkingEnviroment
    {
        public Boolean IsCatalogoInstallato { get; set; }

        public DBConnectionParams DBCP { get; set; }

        public WorkingEnviroment()
        {
        }
    }
}
