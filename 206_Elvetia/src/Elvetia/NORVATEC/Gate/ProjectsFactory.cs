/*
 * Maps a project name, matched without regard to case, to a new gate instance; any unlisted name
 * yields a GenericProjectNew.
 */
using System;
using Elvetia.NORVATEC.Contract;

namespace Elvetia.NORVATEC.Gate
{
    public class ProjectsFactory
    {
        public static IGate GetProject(String project)
        {
            // A null name throws here before any case is matched.
            switch(project.ToLower())
            {
                case "print_only":
                    return new PrintOnlyProject();
                case "melsarix":
                    return new MELSARIX();
                case "demat":
                    return new DEMAT();
                case "siss_bridge":
                    return new SISS();
                default:
                    return new GenericProjectNew();
            }
        }
    }
}
