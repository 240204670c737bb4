/*
 * Declares the contract for a party in a synchronisation exchange. Each implementation records
 * what kind of store it is through db_type, supplies logging hooks and an identity string, and
 * implements a set of asynchronous operations that each take a Box and return a Box. The
 * operations cover settings, timestamps, user data, sending and receiving patients and tables,
 * sync identifiers, tokens, checks on patients and tables, cloned patients, download rights,
 * deletions, statistics and logging. Because every operation has the same Box-in, Box-out shape, a
 * caller can run the same sequence against local, backend or remote stores.
 */
using Google.Protobuf.Collections;
using Microsoft.Extensions.Logging;
using NewRRS;

using System.Threading.Tasks;

public abstract class RRS // la classe deve essere abstract altrimenti viene dichiarata default sul costruttore
{
    public enum type
    {
        LOCAL,
        BACKEND,
        REMOTE
    };
    /// <summary>
    /// Holds one of the three type values; callers can read it to tell which kind of store a given
    /// RRS instance represents.
    /// </summary>
    public type db_type;

    public abstract void Close();
    public abstract void set_logger(ILogger l);
    public abstract ILogger get_logger();
    public abstract string whoami();
    /// <summary>
    /// Both input and output are wrapped in a Box, so every asynchronous operation can be called
    /// the same way whatever the subclass.
    /// </summary>
    public abstract Task<Box> get_synchro_settings(Box b);
    public abstract Task<Box> set_NewRRS_settings(Box b);
    public abstract Task<Box> now_ts(Box b);
    public abstract Task<Box> get_user_data(Box b);
    public abstract Task<Box> set_user_data(Box b);
    public abstract Task<Box> emit_patients(Box b);
    public abstract Task<Box> received_patients(Box b);
    public abstract Task<Box> get_list_doctors(Box b);
    public abstract Task<Box> write_id_sincro(Box b);
    public abstract Task<Box> get_id_sincro(Box b);
    public abstract Task<Box> insert_tokens(Box b);
    public abstract Task<Box> get_emit_tokens(Box b);
    public abstract Task<Box> check_received_tokens(Box b);
    public abstract Task<Box> delete_tokens(Box b);
    public abstract Task<Box> get_rowid_of_records_changed(Box b);
    public abstract Task<Box> emit_table(Box b);
    public abstract Task<Box> received_table(Box b);
    public abstract Task<Box> check_table(Box b);
    public abstract Task<Box> check_patients(Box b);
    public abstract Task<Box> get_code_cloned_patients(Box b);
    public abstract Task<Box> fix_cloned_patients(Box b);
    public abstract Task<Box> check_doctor_download_rights(Box b);
    public abstract Task<Box> get_download_patients_list(Box b);
    public abstract Task<Box> delete_patients(Box b);
    public abstract Task<Box> delete_doctor(Box b);
    public abstract Task<Box> get_statistics(Box b);
    public abstract Task<Box> get_user_netmed(Box b);
    public abstract Task<Box> write_on_log(Box b);
    public abstract Task<Box> DownloadUserDataAndPatientsForZalveLia(Box b);
    public abstract Task<Box> UploadPatientsForZalveLia(Box b);
}
