/*
 * Builds a fixed table of string entries. Each call to BuildEntries creates new LookupEntry
 * objects in a new list, so a caller can change or reorder what it gets without affecting later
 * calls. Entries fall into groups separated by blank lines, and only the Label, Summary and Detail
 * fields are filled. Nothing here searches the list; matching an entry by one field to read
 * another is left to callers.
 */
using System.Collections.Generic;

namespace Catalog
{
    /// <summary>
    /// Plain data holder with public fields and the default constructor. Entries are built with
    /// object initializers, and any field an initializer omits stays null.
    /// </summary>
    class LookupEntry
    {
        //Questa classe serve per definire il mapping tra la chiave configurata in web.config e l'effettivo messaggio tradotto da leggere nel resources_**-**.resx
        public string Label;
        /// <summary>
        /// Summary is not unique: thirteen entries share ProcedureRequest and four share O, so a
        /// match on Summary alone can return several entries.
        /// </summary>
        public string Summary;
        /// <summary>
        /// Several Detail values start with a space, as in the ...InIntervallo group, and code that
        /// joins or compares them gets that space too.
        /// </summary>
        public string Detail;
        /// <summary>
        /// No initializer in BuildEntries sets Key, so it is null in every entry returned unless a
        /// caller assigns it.
        /// </summary>
        public string Key;

        /// <summary>
        /// Entries are returned in the order written, 32 in all, with repeated Summary and Detail
        /// values left as they are.
        /// </summary>
        public static List<LookupEntry> BuildEntries()
        {
            // The groups are: five entries with Summary L1 to L5; four temp_ entries with Summary
            // 1 to 4; five ...InIntervallo entries plus temp_5 with Summary 0; thirteen
            // FHIR_SERVICE_EVENT entries whose label number matches the de-0000NN code in Detail,
            // for example 21 with de-000021; and four entries under the CareTeam comment, all with
            // Summary O.
            return new List<LookupEntry>() {

                new LookupEntry() { Label="70135eba-c7b4-483d-b6d4-6f4087f5",Summary="L1",Detail="Nessuno"},
                new LookupEntry() { Label="c04f3849-6cd2-4734-9b9d-ff4abdf556",Summary="L2",Detail="Bloccante"},
                new LookupEntry() { Label="41532f1c-2d34-46ce-b0bf-4f7550eddb",Summary="L3",Detail="Eliminato da lista"},
                new LookupEntry() { Label="f1d97b37-af84-4b83-881b-dd31af2d",Summary="L4",Detail="Da testo in alert Settings"},
                new LookupEntry() { Label="c2fc7fd9-311f-4794-98e6-779e22d3",Summary="L5",Detail="Ripristino default"},

                new LookupEntry() { Label="temp_1",Summary="1",Detail="Default"},
                new LookupEntry() { Label="temp_2",Summary="2",Detail="Temporaneo"},
                new LookupEntry() { Label="temp_3",Summary="3",Detail="Temporaneo per sessione"},
                new LookupEntry() { Label="temp_4",Summary="4",Detail="Persistente nuovo ID Univoco"},

                new LookupEntry() { Label="ce5aa8c4-f97e-431e-94aa-fa436ef7",Summary="valideInIntervallo",Detail=" valide"},
                new LookupEntry() { Label="5c352d34-982e-4f40-8ec2-92702391",Summary="terminateInIntervallo",Detail=" terminate"},
                new LookupEntry() { Label="f9a49e69-5ff4-4damlk-sed945bc9f9c",Summary="messaggiInIntervallo",Detail=" messaggi"},
                new LookupEntry() { Label="55513afc-8675-4eb3-897b-e6e6bc54",Summary="erroriInIntervallo",Detail=" errori"},
                new LookupEntry() { Label="5d37250c-1cf6-418d-9be3-d278eaea",Summary="avvertenzeInIntervallo",Detail=" avvertenze"},
                new LookupEntry() { Label="temp_5",Summary="0",Detail="Tutti"},

                new LookupEntry() { Label="FHIR_SERVICE_EVENT_10-ProcedureRequest",Summary="ProcedureRequest",Detail="ProcedureRequestStatus API nel service de-000010  da Refertazione su R1_3"},
                new LookupEntry() { Label="FHIR_SERVICE_EVENT_11-ProcedureRequest",Summary="ProcedureRequest",Detail="ProcedureRequestStatus API nel service de-000011  da Refertazione su R1_3"},
                new LookupEntry() { Label="FHIR_SERVICE_EVENT_12-ProcedureRequest",Summary="ProcedureRequest",Detail="ProcedureRequestStatus API nel service de-000012  da Refertazione su R1_3"},
                new LookupEntry() { Label="FHIR_SERVICE_EVENT_13-ProcedureRequest",Summary="ProcedureRequest",Detail="ProcedureRequestStatus API nel service de-000013  da Refertazione su R1_3"},
                new LookupEntry() { Label="FHIR_SERVICE_EVENT_14-ProcedureRequest",Summary="ProcedureRequest",Detail="ProcedureRequestStatus API nel service de-000014  da Refertazione su R1_3"},
                new LookupEntry() { Label="FHIR_SERVICE_EVENT_15-ProcedureRequest",Summary="ProcedureRequest",Detail="ProcedureRequestStatus API nel service de-000015  da Refertazione su R1_3"},
                new LookupEntry() { Label="FHIR_SERVICE_EVENT_17-ProcedureRequest",Summary="ProcedureRequest",Detail="ProcedureRequestStatus API nel service de-000017  da Refertazione su R1_3"},
                new LookupEntry() { Label="FHIR_SERVICE_EVENT_18-ProcedureRequest",Summary="ProcedureRequest",Detail="ProcedureRequestStatus API nel service de-000018  da Refertazione su R1_3"},
                new LookupEntry() { Label="FHIR_SERVICE_EVENT_19-ProcedureRequest",Summary="ProcedureRequest",Detail="ProcedureRequestStatus API nel service de-000019  da Refertazione su R1_3"},
                new LookupEntry() { Label="FHIR_SERVICE_EVENT_20-ProcedureRequest",Summary="ProcedureRequest",Detail="ProcedureRequestStatus API nel service de-000020  da Refertazione su R1_3"},
                new LookupEntry() { Label="FHIR_SERVICE_EVENT_21-ProcedureRequest",Summary="ProcedureRequest",Detail="ProcedureRequestStatus API nel service de-000021  da Appuntamento su R1_3"},
                new LookupEntry() { Label="FHIR_SERVICE_EVENT_23-ProcedureRequest",Summary="ProcedureRequest",Detail="ProcedureRequestStatus API nel service de-000023  da Appuntamento su R1_3"},
                new LookupEntry() { Label="FHIR_SERVICE_EVENT_30-ProcedureRequest",Summary="ProcedureRequest",Detail="ProcedureRequestStatus API nel service de-000030  da Refertazione su R1_3"},

                //CareTeam Default Resource
                new LookupEntry() { Label="fa138557-0da3-4983-ad77-01e987abe4e08",Summary="O",Detail="anonimo"},
                new LookupEntry() { Label="2105ddcb-cd04-4552-923c-f2114b3bef1e4",Summary="O",Detail="Sconosciuto"},
                new LookupEntry() { Label="9238eb6f-5d3c-4a4d-9d16-83ac0dacb25b4",Summary="O",Detail="Minore non accompagnato"},
                new LookupEntry() { Label="bc96bced-0b96-46b3-80bd-62e23b3d50a94",Summary="O",Detail="Detenuto / stato di arresto"},

            };



        }
    }
}
