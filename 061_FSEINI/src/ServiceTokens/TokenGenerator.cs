/*
 * Builds signed JWTs from an X.509 certificate: an application token cached on the instance, and
 * service tokens that also carry record-access claims. GetToken and CreateServiceToken both pass
 * the instance's audience, issuer and certificate to the static BuildToken. BuildToken sets the
 * standard time and identity claims, signs with RSA-SHA256 using the certificate, and embeds the
 * certificate in the x5c header. Only the application token is stored and reused, until
 * TokenHelper reports it invalid.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Linq;
using static System.Convert;
using Eu.Teltaza.MilleFseCommons.Utility;
using Helpers;

using System.IdentityModel.Tokens.Jwt;
using Microsoft.IdentityModel.Tokens;

namespace ServiceTokens
{
	class TokenGenerator
	{

		/// <summary>
		/// Holds the cached application token; it is null until the first GetToken call.
		/// </summary>
		private string Token { get; set; }
		private string Audience { get; set; }
		private string Issuer { get; set; }
		private X509Certificate2 Certificate { get; }

		public TokenGenerator(
			string audience,
			string issuer,

			X509Certificate2 certificate
		)
		{
			Audience = audience;
			Issuer = issuer;


			Certificate = certificate;
		}

		public string GetToken()
		{
			// Rebuilds when nothing is cached yet or when TokenHelper.IsTokenValid rejects the
			// stored token; otherwise the same string is returned on every call.
			if (string.IsNullOrWhiteSpace(Token)
				|| !TokenHelper.IsTokenValid(Token))
			{
				Token =
					BuildToken(
					TokenEnum.ApplicationToken,
					Audience,
					Issuer,
					Certificate
					);
			}
			return Token;
		}

		public string CreateServiceToken(
			ServiceEnum service,
			string purposeOfUse,
			string dataAccessed,
			(string, string, string) patient,
			string accessReason,
			string actionArea,
			byte[] payload
			)
		{
			// Service tokens are built fresh for each call and are not stored in the cached
			// Token used by GetToken, so the given arguments are always applied.
			return
				BuildToken(
				TokenEnum.RecordLSAToken,
				Audience,
				Issuer,
				Certificate,
				service, purposeOfUse, dataAccessed, patient, accessReason, actionArea, payload
				);
		}


		public static string BuildToken(
			TokenEnum tokenType,
			string audience,
			string issuer,
			X509Certificate2 certificate,

			ServiceEnum service = ServiceEnum.ApplicationToken,
			string purposeOfUse = null,
			string dataAccessed = null,
			(string, string, string) patient = default,
			string accessReason = null,
			string actionArea = null,
			byte[] payload = null
		)
		{
			string result = string.Empty;

			try
			{
				var builder = new ClaimsBuilder
				{
					Payload = new JwtPayload()
				};

				// DER-encoded certificate as standard base64, placed in the x5c header so a
				// receiver can read the signing certificate from the token itself.
				var certificateBase64 = ToBase64String(certificate.Export(X509ContentType.Cert));

				var issuedAt = DateTimeOffset.Now.ToUnixTimeSeconds();
				// The lifetime is 28800 seconds, eight hours: a token issued at 1,000,000 expires
				// at 1,028,800. Because nbf equals iat, the token is valid at once.
				var expiresAt = issuedAt + 28800;
				// The sid claim joins a prefix chosen by token type with the certificate's simple
				// name. The jti claim is a fresh GUID, so no two tokens are identical.
				var claims = new Dictionary<string, object>
				{
					{ "sid", (tokenType.Equals(TokenEnum.ApplicationToken) ? "Millewin" : "Millestar") + certificate.GetNameInfo(X509NameType.SimpleName, false) },
					{ "iat", issuedAt },
					{ "nbf", issuedAt },
					{ "exp", expiresAt },
					{ "jti", Guid.NewGuid().ToString() },
					{ "aud", audience },
					{ "iss", issuer }
				}.ToList();


				var signingCredentials = new SigningCredentials(
				new X509SecurityKey(certificate),
				"http://www.w3.org/2001/04/xmldsig-more#rsa-sha256",
				"http://www.w3.org/2001/04/xmldsig-more#sha256");

				// JwtHeader takes its alg value from the signing credentials; typ is then set to
				// JWT explicitly.
				var headerBuilder = new JwtHeader(signingCredentials);
				headerBuilder.Add("x5c", new string[] { certificateBase64 });
				headerBuilder["typ"] = "JWT";
				var header = headerBuilder;

				// create JwtPayload
				claims.ForEach(builder.AddClaim);

				// For a RecordLSA token, add extra parameters to claims
				if (tokenType.Equals(TokenEnum.RecordLSAToken))
				{
					// serviceType is the subject-monitoring value for LSAWorklist and LSACancel
					// and Treatment for any other service. actionId is QUERY for LSAWorklist,
					// DELETE for LSACancel and EXECUTE otherwise. The three patient tuple items
					// fill the last three claims in order. payload is encoded only when it is not
					// null.
					var extraClaims = new Dictionary<string, object>
					{
						{ "purposeOfUse", purposeOfUse },
						{ "purposeOfUseCode", MilleFSE.MilleFSE.PurposeOfUseCodes[purposeOfUse] },
						{ "dataAccessed", dataAccessed },
						{ "requestClaim", "REQUEST_VALUE" },
						{ "accessReason", accessReason},
						{ "provider", true },
						{ "actionArea", actionArea},
						{ "serviceType", (service.Equals(ServiceEnum.LSAWorklist)||service.Equals(ServiceEnum.LSACancel) ? string.Format("{0}", PurposeofUseEnum.subjectMonitoring) : string.Format("{0}", PurposeofUseEnum.Treatment)) },
						{ "actionId", (service.Equals(ServiceEnum.LSAWorklist) ? string.Format("{0}", ActionIdEnum.QUERY) : service.Equals(ServiceEnum.LSACancel) ? string.Format("{0}", ActionIdEnum.DELETE) : string.Format("{0}", ActionIdEnum.EXECUTE))},
						{ "payload", (payload != null ? TokenHelper.EncodePayload(payload) : null)},
						{ "nameCognomeAssistito", patient.Item1},
						{ "codiceFiscaleAssistito", patient.Item2},
						{ "id_Percorso_Cliser", patient.Item3}
					}.ToList();

					extraClaims.ForEach(builder.AddOptionalClaim);
				}

				// create token

				var token = new JwtSecurityToken(header, builder.Payload);
				var handler = new JwtSecurityTokenHandler();
				// WriteToken serializes the header and payload and signs them, which needs the
				// certificate's private key.
				result = handler.WriteToken(token);
			}

			catch (Exception ex)
			{
				throw ex;
			}
			return result;
		}

		/// <summary>
		/// Both methods add the pair to Payload unchanged, so Payload must be set first, as
		/// BuildToken does. JwtPayload is a dictionary, so adding a key that is already present
		/// throws.
		/// </summary>
		private sealed class ClaimsBuilder
		{
			public JwtPayload Payload;

			internal void AddClaim(KeyValuePair<string, object> claim)
			{
				Payload.Add(claim.Key, claim.Value);
			}

			internal void AddOptionalClaim(KeyValuePair<string, object> claim)
			{
				Payload.Add(claim.Key, claim.Value);
			}
		}
	}
}
