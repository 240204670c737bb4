/*
 * Carries user credentials and identity, patient, care-plan and organisational unit codes as plain
 * string properties for a login-context request.
 */
namespace TorriTro
{
    public class LoginContextRequest
    {
        /// <summary>
        /// service is the only property with a default, "ACOT"; every other property stays null
        /// until a caller sets it.
        /// </summary>
        public string service { get; set; } = "ACOT";
        public string user { get; set; }
        public string password { get; set; }
        public string userFiscalCode { get; set; }
        public string userName { get; set; }
        public string userSurname { get; set; }
        public string userEmail { get; set; }
        public string userQualification { get; set; }
        public string patient { get; set; }
        public string asl { get; set; }
        public string careplanId { get; set; }
        public string hospitalCode { get; set; }
        public string wardUnitCode { get; set; }
        public string opUnitCode { get; set; }
    }
}
