// The organisation of the practice on the patient-app portal (HealthBook, 130): its id and alias, one row of pridadex_organization.
namespace MilleBridge
{
    public partial class MilleDbStorage
    {
        public string getOrganization() => Scalar("SELECT id FROM pridadex_organization LIMIT 1") as string;

        public string getOrganizationAlias() => Scalar("SELECT alias FROM pridadex_organization LIMIT 1") as string;

        /// <summary>Records the organisation created on the portal, replacing any earlier one.</summary>
        public void setOrganization(string id, string alias)
        {
            Execute("DELETE FROM pridadex_organization");
            Execute("INSERT INTO pridadex_organization (id, alias) VALUES (@i, @a)", P("i", id), P("a", alias));
        }

        /// <summary>Sets the alias of that organisation.</summary>
        public void updateOrganization(string id, string alias)
        {
            Execute("UPDATE pridadex_organization SET alias = @a WHERE id = @i", P("i", id), P("a", alias));
        }
    }
}
