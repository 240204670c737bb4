-- Tables and columns of the host program database that MilleBridge and the parts read or write.
\connect millewin

CREATE TABLE users (
    userid text NOT NULL,
    nomeuser text,
    cognomeuser text,
    nomepass text,
    ut_cf text,
    email text,
    codice_regionale text,
    tipo_utente text,
    sono_ospite text,
    mw_attivazione text,
    time_sincro timestamp,
    datalog timestamp,
    datapass timestamp,
    time_accesso timestamp,
    data_upd timestamp,
    time_last timestamp,
    abilitazione text,
    provincia text,
    accesso_pubblico text,
    indirizzo text,
    citta text,
    ut_usl text,
    distretto_usl text,
    parola text,
    ut_pi text,
    PRIMARY KEY (userid)
);

CREATE TABLE pazienti (
    codice text NOT NULL,
    cognome text,
    nome text,
    codice_fiscale text,
    decesso timestamp,
    sesso text,
    nascita timestamp,
    comune_di_nascita text,
    codice_comune_nasc text,
    provincia_nascita text,
    pa_convenzione text,
    userid text,
    data_open timestamp,
    data_upd timestamp,
    time_last timestamp,
    PRIMARY KEY (codice)
);

CREATE TABLE nos_002 (
    codice text NOT NULL,
    pa_medi text,
    cod_fam text,
    app_usl text,
    pa_dscelta timestamp,
    pa_drevoca timestamp,
    pa_usl text,
    pa_uslcode text,
    pa_usl_pro text,
    pa_ind text,
    pa_cap text,
    pa_cit text,
    pa_cit_codice text,
    pa_pro text,
    pa_tel text,
    tel_cell text,
    email text,
    domi_civico text,
    comu_resid text,
    resid_indi text,
    resid_civico text,
    resid_cap text,
    resid_codice text,
    resid_pro text,
    userid text,
    rowid text,
    data_open timestamp,
    data_upd timestamp,
    time_last timestamp,
    PRIMARY KEY (codice)
);

CREATE TABLE agenda (
    rowid text NOT NULL,
    PRIMARY KEY (rowid)
);

CREATE TABLE app_queue (
    id text NOT NULL,
    patient_id text,
    prescription_id text,
    dataset_version text,
    status integer,
    printed boolean,
    time_last timestamp,
    data_ext text,
    data_int text,
    print_buffer text,
    iup text,
    nre text,
    note text,
    project_name text,
    date_upd timestamp,
    concessossn text,
    titolarecf text,
    titolarenome text,
    printed_by_sender boolean,
    sender_id text,
    receiver_id text,
    info text,
    q_data text,
    q_response text,
    q_mail_address text,
    p_mobile_number text,
    q_status text,
    q_cerificate_name text,
    q_blob bytea,
    date_send timestamp,
    q_protocol text,
    q_type text,
    q_subtype text,
    q_userid text,
    q_prescriptionid text,
    date_ins timestamp,
    q_data_send text,
    q_project_name text,
    PRIMARY KEY (id)
);

CREATE TABLE autorizzazioni (
    codice text NOT NULL,
    tipo text NOT NULL,
    minorenne text,
    attivata text,
    userid text,
    data_open timestamp,
    data_upd timestamp,
    time_last timestamp,
    PRIMARY KEY (codice, tipo)
);

CREATE TABLE cart_accert (
    rowid text NOT NULL,
    codice text,
    userid text,
    ac_code text,
    ac_des text,
    ac_tipo text,
    ac_val text,
    ac_mem text,
    ac_out text,
    ac_nt_code text,
    ac_ese text,
    cod_ese text,
    stampato text,
    data_open timestamp,
    data_richiesta timestamp,
    data_upd timestamp,
    time_last timestamp,
    PRIMARY KEY (rowid)
);

CREATE TABLE cart_certif (
    rowid text NOT NULL,
    codice text,
    pb_code text,
    ce_code text,
    ce_des text,
    ce_memo text,
    ce_progn text,
    code_testo text,
    ce_inimal timestamp,
    data_open timestamp,
    PRIMARY KEY (rowid)
);

CREATE TABLE cart_concessioni_pip (
    rowid text NOT NULL,
    codice text,
    incent_code text,
    note text,
    numero_massimo text,
    data_autorizzazione timestamp,
    data_fine_autorizz timestamp,
    data_upd timestamp,
    time_last timestamp,
    PRIMARY KEY (rowid)
);

CREATE TABLE cart_consig (
    rowid text NOT NULL,
    codice text,
    userid text,
    data_open timestamp,
    data_upd timestamp,
    time_last timestamp,
    PRIMARY KEY (rowid)
);

CREATE TABLE cart_descriz (
    rowid text NOT NULL,
    codice text,
    userid text,
    pb_code text,
    de_code text,
    de_descr text,
    de_flag text,
    ora text,
    data_open timestamp,
    data_upd timestamp,
    time_last timestamp,
    PRIMARY KEY (rowid)
);

CREATE TABLE cart_gero_camp (
    rowid text NOT NULL,
    codice text,
    userid text,
    data_open timestamp,
    data_upd timestamp,
    time_last timestamp,
    PRIMARY KEY (rowid)
);

CREATE TABLE cart_impegnative (
    rowid text NOT NULL,
    codice text,
    cod_ese text,
    tipo_operaz text,
    totale_conf text,
    data_open timestamp,
    PRIMARY KEY (rowid)
);

CREATE TABLE cart_incent (
    rowid text NOT NULL,
    codice text,
    userid text,
    incent_code text,
    tipo text,
    descriz text,
    diagnosi text,
    ora text,
    data_open timestamp,
    data_upd timestamp,
    time_last timestamp,
    PRIMARY KEY (rowid)
);

CREATE TABLE cart_intoll (
    rowid text NOT NULL,
    codice text,
    userid text,
    in_codes text,
    in_codifa text,
    co_atc text,
    in_nota text,
    in_attivo text,
    data_open timestamp,
    data_upd timestamp,
    time_last timestamp,
    PRIMARY KEY (rowid)
);

CREATE TABLE cart_mlocal (
    rowid text NOT NULL,
    codice text,
    userid text,
    data_open timestamp,
    data_upd timestamp,
    time_last timestamp,
    PRIMARY KEY (rowid)
);

CREATE TABLE cart_origine_accert (
    rowid text NOT NULL,
    codice text,
    userid text,
    data_open timestamp,
    data_upd timestamp,
    time_last timestamp,
    PRIMARY KEY (rowid)
);

CREATE TABLE cart_paz_ese (
    rowid text NOT NULL,
    codice text,
    userid text,
    cp_code text,
    cod_ese text,
    numese text,
    motese text,
    dese timestamp,
    sigla_si text,
    dscdese timestamp,
    data_open timestamp,
    data_upd timestamp,
    time_last timestamp,
    PRIMARY KEY (rowid)
);

CREATE TABLE cart_pazpbl (
    rowid text NOT NULL,
    codice text,
    userid text,
    cp_code text,
    cp_cod2 text,
    pb_code text,
    nome_pbl text,
    pb_status text,
    certezza text,
    data_open date,
    data_close timestamp,
    data_registr timestamp,
    data_upd timestamp,
    time_last timestamp,
    PRIMARY KEY (rowid)
);

CREATE TABLE cart_press (
    rowid text NOT NULL,
    codice text,
    userid text,
    p_max text,
    p_min text,
    p_terap text,
    frequenza integer,
    data_open timestamp,
    data_upd timestamp,
    time_last timestamp,
    PRIMARY KEY (rowid)
);

CREATE TABLE cart_problemi (
    rowid text NOT NULL,
    codice text,
    userid text,
    cp_code text,
    pb_code text,
    pr_descr text,
    data_open timestamp,
    data_upd timestamp,
    time_last timestamp,
    PRIMARY KEY (rowid)
);

CREATE TABLE cart_profilo (
    rowid text NOT NULL,
    codice text,
    userid text,
    data_open timestamp,
    data_upd timestamp,
    time_last timestamp,
    PRIMARY KEY (rowid)
);

CREATE TABLE cart_registri (
    rowid text NOT NULL,
    codice text,
    userid text,
    data_open timestamp,
    data_upd timestamp,
    time_last timestamp,
    PRIMARY KEY (rowid)
);

CREATE TABLE cart_riabil (
    rowid text NOT NULL,
    codice text,
    userid text,
    data_open timestamp,
    data_upd timestamp,
    time_last timestamp,
    PRIMARY KEY (rowid)
);

CREATE TABLE cart_righe_impegnative (
    rowid text NOT NULL,
    codice text,
    rowid_imp text,
    rowid_tar text,
    userid text,
    data_open timestamp,
    data_upd timestamp,
    time_last timestamp,
    PRIMARY KEY (rowid)
);

CREATE TABLE cart_scadenze (
    rowid text NOT NULL,
    codice text,
    userid text,
    tabella text,
    descr text,
    data_scad timestamp,
    data_open timestamp,
    data_upd timestamp,
    time_last timestamp,
    PRIMARY KEY (rowid)
);

CREATE TABLE cart_terap (
    rowid text NOT NULL,
    codice text,
    userid text,
    co_codifa text,
    co_des text,
    po_des text,
    te_c_flag text,
    te_fascia text,
    te_npezzi text,
    te_tipo text,
    te_tipo_o text,
    te_ese text,
    cod_ese text,
    stampato text,
    data_open timestamp,
    data_upd timestamp,
    time_last timestamp,
    PRIMARY KEY (rowid)
);

CREATE TABLE cart_vaccini (
    rowid text NOT NULL,
    codice text,
    userid text,
    va_code text,
    va_tipo text,
    co_codifa text,
    co_des text,
    lotto text,
    dose text,
    fatto_io text,
    flag_reazioni_avverse text,
    va_note text,
    ora text,
    va_data timestamp,
    va_scad timestamp,
    data_open timestamp,
    data_upd timestamp,
    time_last timestamp,
    PRIMARY KEY (rowid)
);

CREATE TABLE cart_virtual (
    rowid text NOT NULL,
    codice text,
    userid text,
    virtual_id text,
    virtual_sub_id text,
    item_id text,
    valore text,
    ora text,
    data_open timestamp,
    data_upd timestamp,
    time_last timestamp,
    PRIMARY KEY (rowid)
);

CREATE TABLE cart_visite (
    rowid text NOT NULL,
    codice text,
    userid text,
    tipo text,
    ora text,
    data_open timestamp,
    data_upd timestamp,
    time_last timestamp,
    PRIMARY KEY (rowid)
);

CREATE TABLE delstory (
    ds_id text NOT NULL,
    tabella text,
    codice text,
    riga_id text,
    userid text,
    accorpato_su text,
    data_upd timestamp,
    time_last timestamp,
    PRIMARY KEY (ds_id)
);

CREATE TABLE famiglie (
    cod_fam text NOT NULL,
    code_capo text,
    data_upd timestamp,
    time_last timestamp,
    PRIMARY KEY (cod_fam)
);

CREATE TABLE figure (
    ut_code text NOT NULL,
    fi_medi text NOT NULL,
    fi_funz text,
    data_upd timestamp,
    time_last timestamp,
    PRIMARY KEY (ut_code, fi_medi)
);

CREATE TABLE gettoni (
    gettone_id text NOT NULL,
    origine text NOT NULL,
    tipo text NOT NULL,
    time_rilascio timestamp,
    PRIMARY KEY (gettone_id, origine, tipo)
);

CREATE TABLE paz_opzioni (
    codice text NOT NULL,
    opzione text NOT NULL,
    valore text,
    userid text,
    data_upd timestamp,
    PRIMARY KEY (codice, opzione)
);

CREATE TABLE transcod (
    tipo_cod text NOT NULL,
    codice_mw text NOT NULL,
    codice_es text,
    branca_mw text,
    branca_es text,
    gestione text,
    codice_regione text,
    PRIMARY KEY (tipo_cod, codice_mw)
);

CREATE TABLE user_opzioni (
    userid text NOT NULL,
    opzione text NOT NULL,
    valore text,
    chiave text,
    data_upd timestamp,
    time_last timestamp,
    PRIMARY KEY (userid, opzione)
);

CREATE TABLE ut_story (
    userid text NOT NULL,
    nomeuser text,
    data_upd timestamp,
    time_last timestamp,
    PRIMARY KEY (userid)
);

-- Installation settings (GetRecuperaCodiceRegione: tabella 'opzioni\regione').
CREATE TABLE elenco_tabelle (
    tabella text NOT NULL,
    chiave1 text
);

-- History of the queue consumer's responses (QueueConsumerDao.UpdateHistory).
CREATE TABLE response_history (
    id text PRIMARY KEY,
    parent text,
    q_response text,
    q_status text,
    date_upd timestamp
);

-- Sync queue (QueueAdapter.SyncQueueDao).
CREATE TABLE sync_queue (
    id text PRIMARY KEY,
    status text,
    direction text,
    type text,
    subtype text,
    patient_id text,
    user_id text,
    buffer text,
    time_last timestamp,
    date_upd timestamp
);

-- Sync locks (MilleDbStorage.SyncMLInProgress*).
CREATE TABLE syncml_in_progress (
    tipo text NOT NULL,
    codice text NOT NULL,
    scadenza timestamp,
    PRIMARY KEY (tipo, codice)
);

-- Attachments of the clinical elements (AllegatiAdapter).
CREATE TABLE cart_immagini (
    codice text NOT NULL,
    rowid text NOT NULL,
    numero int NOT NULL DEFAULT 0,
    tabella text NOT NULL,
    indirizzo text,
    note text,
    tipo text,
    dati text,
    userid text,
    ora text,
    data_open timestamp,
    data_upd timestamp,
    time_last timestamp,
    PRIMARY KEY (codice, rowid, tabella, numero)
);

-- Postal codes (CapManager; created as 100_QueueConsumer's CheckCapTable does).
CREATE TABLE tab_cap (
    id_cap int NOT NULL PRIMARY KEY,
    prov_cap text,
    comu_cap text,
    com2_cap text,
    fraz_cap text,
    fra2_cap text,
    topo_cap text,
    top2_cap text,
    dugt_cap text,
    nciv_cap text,
    capi_cap text
);

-- Names of the tables, as the parts' SQL asks them ("FROM systable WHERE table_name = ...").
CREATE VIEW systable AS SELECT table_name::text AS table_name FROM information_schema.tables WHERE table_schema = 'public';

-- Read by the adapters of DAO.MillepatPorting (078): municipalities, drugs, measurements, allergies, nosology, generic tables.
CREATE TABLE comuni (
    codice_istat text PRIMARY KEY,
    codice_catastale text,
    nome text,
    provincia text,
    cap text,
    codice_regione text
);

CREATE TABLE farmaci (
    minsan text PRIMARY KEY,
    nome text,
    prezzo text,
    atc text,
    atc_des text,
    ditta text,
    forma text,
    contenitore text,
    tipo_prodotto text
);

CREATE TABLE misure (
    rowid text PRIMARY KEY,
    codice text,
    userid text,
    tipo text,
    valore text,
    unita text,
    nota text,
    id_problema text,
    data_open timestamp,
    data_upd timestamp
);

CREATE TABLE cart_allergie (
    rowid text PRIMARY KEY,
    codice text,
    userid text,
    al_code text,
    al_tipo_codice text,
    al_des text,
    al_reazione text,
    evidenza text,
    data_open timestamp,
    data_upd timestamp
);

CREATE TABLE nosologico (
    codice text PRIMARY KEY,
    descrizione text,
    livello text
);

CREATE TABLE tabella_generica (
    tipo text,
    codice text,
    descrizione text,
    estesa text,
    record_attivo text
);

ALTER TABLE cart_accert ADD COLUMN id_padre text, ADD COLUMN origine_spesa text;
ALTER TABLE cart_pazpbl ADD COLUMN evidenza text;
ALTER TABLE cart_impegnative ADD COLUMN tipo_demat text, ADD COLUMN nre text, ADD COLUMN nrbe text, ADD COLUMN pinnrbe text, ADD COLUMN xdimp text,
    ADD COLUMN protocollo text, ADD COLUMN progetto text, ADD COLUMN bar1bar2 text, ADD COLUMN otto_per_regione text, ADD COLUMN data_upd timestamp;
ALTER TABLE cart_incent ADD COLUMN stato text, ADD COLUMN esecutore text, ADD COLUMN prezzo text, ADD COLUMN id_concessione text;

GRANT SELECT, INSERT, UPDATE, DELETE ON ALL TABLES IN SCHEMA public TO millewin;
-- The NORVATEC queue store (145 AdoQueueDao) binds app_queue.id as a uuid; the column is text.
CREATE CAST (uuid AS text) WITH INOUT AS IMPLICIT;

-- NewRRS sync (146 MilleRRS, Synchro): the doctor's sync id, the token's subject, the
-- agenda/address-book tables it exchanges and the data_upd/time_last stamps its merge compares.
ALTER TABLE users ADD COLUMN id_sincro text, ADD COLUMN provvisoria_pwd text;
ALTER TABLE gettoni ADD COLUMN info_id text;
ALTER TABLE agenda ADD COLUMN agenda_id text, ADD COLUMN codice text, ADD COLUMN data_upd timestamp, ADD COLUMN time_last timestamp;
CREATE TABLE agendae (rowid text NOT NULL, data_upd timestamp, time_last timestamp, PRIMARY KEY (rowid));
CREATE TABLE crossage (rowid text NOT NULL, agenda_id text, userid text, data_upd timestamp, time_last timestamp, PRIMARY KEY (rowid));
CREATE TABLE phone (rowid text NOT NULL, utente text, data_upd timestamp, time_last timestamp, PRIMARY KEY (rowid));
ALTER TABLE cart_certif ADD COLUMN data_upd timestamp, ADD COLUMN time_last timestamp;
ALTER TABLE cart_impegnative ADD COLUMN time_last timestamp;
ALTER TABLE app_queue ADD COLUMN data_upd timestamp;
-- received_table clears pending deletions by each received row's rowid.
ALTER TABLE pazienti ADD COLUMN rowid text;
ALTER TABLE famiglie ADD COLUMN rowid text;
ALTER TABLE autorizzazioni ADD COLUMN rowid text;
ALTER TABLE app_queue ADD COLUMN rowid text;
GRANT SELECT, INSERT, UPDATE, DELETE ON agendae, crossage, phone TO millewin;

-- 167 Calsavio BELVATO: the vaccine products (AIC code to the regional vaccine association) and the host's
-- brand-to-association table it falls back on
CREATE TABLE vaccini (
    codiceaic varchar(20),
    priorityid varchar(20)
);
CREATE TABLE marcheassvaccinale (
    assvacfarmaco varchar(20),
    assvaccinalemw varchar(20)
);
GRANT SELECT, INSERT, UPDATE, DELETE ON vaccini, marcheassvaccinale TO millewin;
-- The program's role owns its tables, as in an installation: CheckER (146) reads primary keys
-- through information_schema.constraint_column_usage, which shows only the owner's tables.
DO $$ DECLARE t text; BEGIN
  FOR t IN SELECT tablename FROM pg_tables WHERE schemaname = 'public' LOOP
    EXECUTE format('ALTER TABLE %I OWNER TO millewin', t);
  END LOOP;
END $$;
-- Register entries (165 IsPazienteArruolato, 221, 210, 039 RegistriAdapter).
ALTER TABLE cart_registri ADD COLUMN numero_registro text, ADD COLUMN data_inizio timestamp, ADD COLUMN data_fine timestamp, ADD COLUMN note text;
-- Patient-app (HealthBook 130 / PridaDex 221): portal organisation, last data sent per patient, account notices.
CREATE TABLE pridadex_organization (id text, alias text);
CREATE TABLE pridadex_data (userid text, codice text, tipo text, dati text, md5 text, data_upd timestamp, PRIMARY KEY (userid, codice, tipo));
CREATE TABLE mw_messages (tipo text, codice_regione text, messaggio text, data_inizio timestamp, data_fine timestamp);
GRANT SELECT, INSERT, UPDATE, DELETE ON pridadex_organization, pridadex_data, mw_messages TO millewin;

-- 128 PridaLixCom: extra data of a vaccination sent to the regional registry (VaccinoAdapter.SetInformazioniAggiuntiveVaccino).
CREATE TABLE cart_vaccini_info (codice text, rowid_vaccino text, sito_inoculo text, via_somministrazione text, campagna_vaccinale text, percorso_vaccinale text,
    id_vaccinazione_regionale text, motivo_vaccinazione text, codice_pip text, codice_istat_luogo text, codice_distretto_luogo text, oscurato text,
    PRIMARY KEY (codice, rowid_vaccino));
GRANT SELECT, INSERT, UPDATE, DELETE ON cart_vaccini_info TO millewin;
-- The exemption catalogue the patient export (155) writes out.
CREATE TABLE esenzioni (codice text PRIMARY KEY, numero text, nome text, sigla text);
GRANT SELECT, INSERT, UPDATE, DELETE ON esenzioni TO millewin;
-- The lookups of the INAIL certificate (041): foreign countries and the ASL of each municipality.
CREATE TABLE stati_esteri (codice text PRIMARY KEY, descrizione text, codice_belfiore text, cittadinanza text);
CREATE TABLE asl (codice text, istatcomune text, PRIMARY KEY (codice, istatcomune));
GRANT SELECT, INSERT, UPDATE, DELETE ON stati_esteri, asl TO millewin;
-- The examinations catalogue read by the patient export (155), the chronic-patients import (039) and Freenet (050).
CREATE TABLE tab_acc (rowid text PRIMARY KEY, descrizione text, acc_nt_code text);
GRANT SELECT, INSERT, UPDATE, DELETE ON tab_acc TO millewin;

-- The user's extra settings as JSON (read and written by the ACN flows, 045).
ALTER TABLE users ADD COLUMN IF NOT EXISTS ut_ini text;

-- MilleImporter (117): the received patients, vaccinations and reports waiting to be acquired, the report of
-- what was done (columns named after the resource classes of MilleImporter.2.cs, nested ones as PARENT_child),
-- and the lookups that map a received vaccine onto the host's vaccines.
CREATE TABLE imp_patients (rowid serial PRIMARY KEY, mcchn_idntfctr text, file_id text, file_md5 text, file_fullname text,
    file_timestamp timestamp, import_timestamp timestamp, resource_md5 text, report_id integer, tipo_risorsa text, status text, userid text,
    codice_fiscale_medico_destinatario text, attribute_io_id_paziente text, attribute_id_paziente_mw text, attribute_id_risorsa_mw text,
    tipo_xml text, elenco_completo_assistiti text, data_trasmissione text, ora_trasmissione text, data_compilazione text, ora_compilazione text,
    assistito_ssn text, codice_sanitario text, privacy_codice_livello_consenso_from_asl text, privacy_autore_raccolta text,
    privacy_data_consenso text, privacy_data_revoca text, privacy_invio_asl text, validazione_anagrafica_data text,
    validazione_anagrafica_scadenza text, arruolamento_pcs text, mmg_data_scelta text, mmg_data_revoca text, mmg_motivo_revoca text,
    cognome text, nome_persona text, codice_fiscale text, validazione_codice_fiscale text, sesso text, telefono_cellulare text, email text,
    telefono_tipo_telefono text, telefono_numero_telefono text, team_numero_tessera text,
    identificativo_privato_identificativo text, identificativo_privato_identificativo_codice_fonte text,
    nascita_data_evento text, nascita_comune text, nascita_codice_comune_istat text, nascita_sigla_provincia text, nascita_citta_estera_nascita text,
    decesso_data_evento text, decesso_causa text, decesso_codice_icd9_cm text,
    residenza_via_piazza text, residenza_numero_civico text, residenza_cap text, residenza_comune text, residenza_codice_comune_istat text,
    residenza_sigla_provincia text, residenza_codice_regione text,
    domicilio_via_piazza text, domicilio_numero_civico text, domicilio_cap text, domicilio_comune text, domicilio_codice_comune_istat text,
    domicilio_sigla_provincia text, domicilio_codice_regione text,
    asl_di_appartenenza_codice_asl text, asl_di_appartenenza_codice_regione text, asl_di_appartenenza_distretto_asl text, asl_di_appartenenza_sigla_provincia text,
    asl_di_assistenza_codice_asl text, asl_di_assistenza_codice_regione text, asl_di_assistenza_distretto_asl text, asl_di_assistenza_sigla_provincia text,
    mmg_codice_regionale_mmg text, mmg_cognome text, mmg_nome_persona text, mmg_codice_fiscale text, mmg_nominativo text);
CREATE TABLE imp_vaccinations (rowid serial PRIMARY KEY, mcchn_idntfctr text, file_id text, file_md5 text, file_fullname text,
    file_timestamp timestamp, import_timestamp timestamp, resource_md5 text, report_id integer, tipo_risorsa text, status text, userid text,
    codice_fiscale_medico_destinatario text, attribute_io_id_paziente text, attribute_id_paziente_mw text, codice_fiscale text, cognome text,
    nome_persona text, identificativo_privato_identificativo text, identificativo_privato_identificativo_codice_fonte text,
    attribute_id_risorsa_mw text, attribute_id_vaccino_mw text, id_esterno_vaccino text, codice_fiscale_prescrittore_vaccino text,
    codice_regionale_prescrittore_vaccino text, data_esecuzione text, codice_mw_vaccino text, codice_esterno_vaccino text, nome_vaccino text,
    numero_richiamo text, nome_farmaco text, codice_minsan text, codice_atc text, breve_nota_vaccino text,
    codice_mw_categoria_rischio_vaccino text, codice_regionale_categoria_rischio_vaccino text, nome_categoria_rischio_vaccino text,
    codice_mw_condizione_sanitaria_vaccino text, codice_regionale_condizione_sanitaria_vaccino text, nome_condizione_sanitaria_vaccino text,
    codice_mw_motivazione_vaccino text, codice_regionale_motivazione_vaccino text, nome_motivazione_vaccino text, data_scadenza_lotto text,
    lotto text, vaccino_fornito_da_asl text, luogo_esecuzione text, sito_inoculo text, via_somministrazione text, pregresso_covid text,
    data_tampone_covid text, recapito_cellulare text, recapito_email text, codice_vaccino_attribute_tipo_codice text,
    codice_vaccino_attribute_codice text, reazione_avversa_codice_reazione_vaccino text, reazione_avversa_data_reazione_vaccino text,
    reazione_avversa_nota_reazione_vaccino text);
CREATE TABLE imp_diagnostics (rowid serial PRIMARY KEY, mcchn_idntfctr text, file_id text, file_md5 text, file_fullname text,
    file_timestamp timestamp, import_timestamp timestamp, data_compilazione text, data_trasmissione text, resource_md5 text, report_id integer,
    tipo_risorsa text, status text, userid text, codice_fiscale_medico_destinatario text, attribute_io_id_paziente text,
    attribute_id_paziente_mw text, codice_fiscale text, cognome text, nome_persona text, identificativo_privato_identificativo text,
    identificativo_privato_identificativo_codice_fonte text, attribute_id_risorsa_mw text, attribute_id_referto_mw text,
    attribute_lista_possibili_id_aggiuntivi_impegnativa text, attribute_id_aggiuntivo_impegnativa text, attribute_io_id_prescrizione text,
    attribute_acquisire_automaticamente text, attribute_lista_possibili_codici_richiesta text, prescrizione_padre_attribute_io_id_prescrizione text,
    prescrizione_padre_attribute_id_referto_mw text, io_nome_mittente_accertamento text, data_richiesta text, data_esecuzione text,
    codice_mw_prescrizione text, codice_nomenclatore_tariffario text, rowid_esterno text, lista_codici_prescritti text, codice_loinc text,
    risultato_valore_breve text, risultato_referto text, risultato_valori_normali text, risultato_fuori_norma text,
    risultato_unita_di_misura text, codice_branca text, descrizione_branca text, id_esterno_codice_univoco_documento_corrente text,
    id_esterno_codice_univoco_documento_originale text, id_esterno_sostituzione_di_documento text, id_esterno_addendum_di_documento text,
    id_esterno_codice_univoco_documento_sostituito_o_addendato text, id_esterno_versione_revisione text,
    codice_prescrizione_attribute_tipo_codice text, codice_prescrizione_attribute_codice text, codice_prescrizione_attribute_codice_regione text,
    codice_prescrizione_attribute_codice_asl_di_convenzione text, codice_prescrizione_attribute_tipo_codice_non_transcodificato text,
    allegato_1_attribute_nome_file text, allegato_1_attribute_tipo_file text, allegato_1_attribute_breve_nota_allegato text,
    allegato_2_attribute_nome_file text, allegato_2_attribute_tipo_file text, allegato_2_attribute_breve_nota_allegato text,
    gruppo_attribute_codice_gruppo text, gruppo_attribute_descrizione_gruppo text);
CREATE TABLE imp_4_reports (rowid serial PRIMARY KEY, mcchn_idntfctr text, file_id text, file_md5 text, file_fullname text,
    file_timestamp timestamp, import_timestamp timestamp, resource_md5 text, report_id integer, tipo_risorsa text, status text, archiviato text,
    userid text, codice_fiscale_medico_destinatario text, cognome_medico_destinatario text, nome_medico_destinatario text,
    attribute_io_id_paziente text, attribute_id_paziente_mw text, codice_fiscale text, cognome text, nome_persona text,
    identificativo_privato_identificativo text, identificativo_privato_identificativo_codice_fonte text, attribute_id_risorsa_mw text,
    descrizione_risorsa text, dettaglio text, info_aggiuntive text, nota_status text);
-- Attributes of the host's code tables (vaccines by ATC and region, risk categories), the drug list and the vaccines.
CREATE TABLE tbl_attributi (tabella text, attributo text, codice text, descrizione text, valore text, regione text);
CREATE TABLE mn_v_prodotti (codice_prodotto text PRIMARY KEY, codice_atc text, descrizione text);
CREATE TABLE tab_vac (co_vaccino text, vac_descr text, vac_rich integer);
GRANT SELECT, INSERT, UPDATE, DELETE ON imp_patients, imp_vaccinations, imp_diagnostics, imp_4_reports, tbl_attributi, mn_v_prodotti, tab_vac TO millewin;
GRANT USAGE ON imp_patients_rowid_seq, imp_vaccinations_rowid_seq, imp_diagnostics_rowid_seq, imp_4_reports_rowid_seq TO millewin;
-- CyriVan (192) consent notification: the prescriptions' patients and the consent kept per SAC prescription.
CREATE TABLE mw_rx_testa (ricetta_sac text, id_paziente text);
CREATE TABLE mw_ric_sac_consenso_note (id_ricetta_sac text, contatore text, id_paziente text, consenso text, PRIMARY KEY (id_ricetta_sac, contatore, id_paziente));
GRANT SELECT, INSERT, UPDATE, DELETE ON mw_rx_testa, mw_ric_sac_consenso_note TO millewin;
