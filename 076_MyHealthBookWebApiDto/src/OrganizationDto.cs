/*
 * Pairs an organization's string Id with its Name.
 */
namespace MyHealthBook.Web.Api.Dto
{
    public class OrganizationDto
    {
        public string Id { get; set; }

        public string Name { get; set; }
    }
}
