/*
 * Lists the error codes used to tell failures apart, grouped by what went wrong: null or malformed
 * documents, properties and classes, check-out state, content, folders, queries, tickets, disk
 * quota and format.
 */
using System;


namespace CommonLib.Exceptions
{
    [Serializable]
    public enum ErrorCodes
    {
        /// <summary>
        /// No member sets an explicit value, so NULLDOCUMENT is 0 and each later member is one more
        /// than the one before it. Inserting or removing a member anywhere except the end shifts
        /// every later number and changes the meaning of any code stored or sent as an integer.
        /// </summary>
        NULLDOCUMENT,
        NULLDOCUMENTID,
        NULLPROPERTIES,
        NULLPROPERTY,
        NULLCLASSNAME,
        BADPROPERTIES,
        BADPROPERTY,
        BADPROPERTYVALUE,
        BADCLASSNAME,
        BADUSER,
        BADDOCUMENTID,
        INTERNALERROR,
        DOCNOTEXISTS,
        DOCROOTNOTEXISTS,
        CLASSTYPEDONTMATCH,
        ROOTDOCNOTSPECIDFIED,
        BADROOTID,
        DOCUMENTISINCHECKOUT,
        DOCUMENTISINCHECKOUTBYANOTHERUSER,
        DOCUMENTISINNOTCHECKOUT,
        NOTSUPPORTEDYET,
        DOCUMENTISNOTROOT,
        CONTENTERROR,
        BADCONTENT,
        CONTENTNULL,
        PATHISNULL,
        BADPATH,
        NULLFOLDERID,
        FOLDERNOTEXISTS,
        DOCUMENTJUSTLINKEDTOFOLDER,
        DOCUMENTNOTLINKEDTOFOLDER,
        BADFOLDERNAME,
        CLASSIDISNULL,
        BADCLASSID,
        CLASSNAMEALREADYEXISTS,
        CLASSPROPERTYISNULL,
        CLASSPROPERTYNAMEISNULL,
        CLASSPROPERTYNOTEXISTS,
        PROPERTYNAMEALREADYEXISTSININFERREDCLASS,
        QUERYSINTAXERROR,
        CLASSNOTFOUND,
        PROPERTYNOTFOUND,
        DUPLICATESONSELECTSTATMENT,
        DUPLICATESONORDERBYSTATMENT,
        PROPERTYTYPEMISMATCH,
        ERROREXECUTINGQUERY,
        BADTICKET,
        TICKETEXIPED,
        NULLCONTENTID,
        CONTENTNOTEXISTS,
        ERRORPROCESSINGCONTENT,
        BADSIZE,
        DISKQUOTANOTINSERTED,
        DISKQUOTANOTUPDATED,
        NOSPACELEFT,
        WEBSERVICE_INVALID_CERT,
        /// <summary>
        /// BAD_FORMAT is the last member, so a code added after it gets the next number and leaves
        /// every existing value unchanged.
        /// </summary>
        BAD_FORMAT
    }
}
