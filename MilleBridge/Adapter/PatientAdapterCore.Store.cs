using System;
using Beans;
using Beans.Beans;
using Npgsql;

namespace MilleBridge.Adapter
{
    // DAO's DaoTools, 050 and 199 save a patient's changed contacts with it.
    public abstract partial class PatientAdapterCore<T>
    {
        /// <summary>
        /// Writes the patient read by this adapter back to pazienti and nos_002 (name, fiscal code,
        /// birth, sex, e-mail, mobile and phone), by its codice, in one transaction. Returns false
        /// when the patient is not in the database, or when insertOnly is set and it is (rows are
        /// only updated here; a patient is created by the host program). The bean holds no clinical
        /// rows, so withClinicalData has nothing more to write.
        /// </summary>
        public bool StorePatient(T patient, bool insertOnly, bool withClinicalData)
        {
            var p = patient as PazienteBase;
            if (p == null || insertOnly)
            {
                return false;
            }
            using (var cnn = (NpgsqlConnection)Storage.GetDbConnection())
            using (var tx = cnn.BeginTransaction())
            {
                int rows;
                using (var cmd = new NpgsqlCommand("UPDATE pazienti SET cognome = @cognome, nome = @nome, codice_fiscale = @cf, nascita = @nascita, " +
                    "comune_di_nascita = @comune, provincia_nascita = @prov, sesso = @sesso WHERE codice = @c", cnn, tx))
                {
                    cmd.Parameters.AddWithValue("cognome", (object)p.Cognome ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("nome", (object)p.Nome ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("cf", (object)p.CodiceFiscale ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("nascita", (object)p.DataNascita ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("comune", (object)p.ComuneNascita ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("prov", (object)p.ProvinciaNascita ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("sesso", p.Sesso.ToString());
                    cmd.Parameters.AddWithValue("c", p.Id);
                    rows = cmd.ExecuteNonQuery();
                }
                using (var cmd = new NpgsqlCommand("UPDATE nos_002 SET email = @email, tel_cell = @cell, pa_tel = @tel WHERE codice = @c", cnn, tx))
                {
                    cmd.Parameters.AddWithValue("email", (object)p.Email ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("cell", (object)p.Cellulare ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("tel", (object)p.Telefono ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("c", p.Id);
                    rows += cmd.ExecuteNonQuery();
                }
                tx.Commit();
                return rows > 0;
            }
        }
    }
}
