using MilleBridge.DBModel;

namespace SyncClient
{
    // The predicates and selectors that Sync.DelStoryAndSyncTokens.cs and SyncClient_Regexp_Filo.cs hand to List.Find,
    // FindAll, RemoveAll and Select: each keeps the value it compares with.

    /// <summary>Selects the patient by its code.</summary>
    internal sealed class PatientCodeFilter
    {
        public string PatientCode;

        public bool MatchesPatient(pazienti p) => p.codice == PatientCode;
    }

    /// <summary>Finds the patient record of the code in the full data set.</summary>
    internal sealed class PatientLookup
    {
        public string PatientCode;

        public bool MatchesPatient(pazienti p) => p.codice == PatientCode;
    }

    /// <summary>Finds the nos_002 record of the patient code.</summary>
    internal sealed class NosCodeFilter
    {
        public string NosCode;

        public bool MatchesNosCode(nos_002 n) => n.codice == NosCode;
    }

    /// <summary>Finds a prescription header by its row id.</summary>
    internal sealed class ImpegnativaLookup
    {
        public string RowId;

        public bool MatchesRowId(cart_impegnative i) => i.rowid == RowId;
    }

    /// <summary>A prescription header of the patient and row id, and the detail rows of that header.</summary>
    internal sealed class ImpegnativaFilter
    {
        public string PatientCode;
        public string RowId;

        public bool MatchesCodeAndRowId(cart_impegnative i) => i.codice == PatientCode && i.rowid == RowId;

        public bool MatchesRigaRowId(cart_righe_impegnative r) => r.rowid_imp == RowId;
    }

    /// <summary>Deletion history entries of rows merged into the patient.</summary>
    internal sealed class MergedIntoFilter
    {
        public string MergedInto;

        public bool MatchesMergedInto(delstory d) => d.accorpato_su == MergedInto;
    }

    /// <summary>Shared, stateless selectors (cached in the static fields on first use).</summary>
    internal sealed class Callbacks
    {
        public static readonly Callbacks Instance = new Callbacks();
        public static System.Func<cart_righe_impegnative, string> RowIdSelector;
        public static System.Predicate<delstory> MergedPredicate;

        public string GetRowId(cart_righe_impegnative r) => r.rowid_imp;

        public bool IsMerged(delstory d) => !string.IsNullOrEmpty(d.accorpato_su);
    }
}
