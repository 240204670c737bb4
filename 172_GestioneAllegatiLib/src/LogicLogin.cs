/*
 * Connects the attachment library to the user and patient stores. The constructor builds one set
 * of connection parameters from the Mille database connection string and gives it to a user
 * adapter and a patient adapter, and every other method uses those adapters. User ids arrive
 * hex-encoded and are decoded with HexToString before the lookup; the two-argument Accept also
 * checks the password locally. Every lookup except LoadUtenti catches its exceptions, logs them
 * and returns null, so a caller sees null both for a failed lookup and for a rejected login.
 */
using System;
using System.Collections.Generic;
using log4net;
using Beans;
using MilleBridge.Adapter.Interface;
using MilleBridge.Adapter;
using Utility;
using DradeVia;

namespace GestioneAllegatiLib
{
    public class LogicLogin
    {
        private readonly ILog logger = LogManager.GetLogger(typeof(LogicLogin));

        IUserAdapter<IUser> userBridgeAdapter;
        IPatientAdapter<IPaziente> patBridgeAdapter;

        /// <summary>
        /// Both adapters get the same parameters, so user lookups and patient lookups go to the
        /// same database; an exception here is not caught and leaves the constructor.
        /// </summary>
        public LogicLogin()
        {
            DBConnectionParams p1 = GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString());

            userBridgeAdapter = new UserAdapter(p1);
            patBridgeAdapter = new PazienteAdapter(p1);
        }

        /// <summary>
        /// Returns the USER-type users straight from the adapter; unlike the other methods it
        /// catches nothing, so a database error reaches the caller.
        /// </summary>
        public List<IUser> LoadUtenti()
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug("GestioneAllegati.LogicLogin.LoadUtenti");
            }
            return userBridgeAdapter.GetList(Eu.Teltaza.MilleCommons.Beans.TipoUtente.USER);
        }

        /// <summary>
        /// Both arguments are hex-encoded. The user is found by the decoded id, then the decoded
        /// password is checked against that user; the user comes back only when the check passes,
        /// otherwise null.
        /// </summary>
        public IUser Accept(string userId, string pwd)
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug("GestioneAllegati.LogicLogin.Accept");
            }
            IUser user1 = null;
            try
            {
                string username = Eu.Teltaza.MilleCommons.Beans.Beans.GenericExtensionMethods.HexToString(userId);
                string password = Eu.Teltaza.MilleCommons.Beans.Beans.GenericExtensionMethods.HexToString(pwd);
                user1 = userBridgeAdapter.GetUserFromId(username);
                try
                {
                    string message;
                    string codcomb = string.Empty;
                    if (!DradeVia.DradeVia.VerifyPassword_LOCAL(user1, codcomb, password, out message))
                    {
                        // A failed check clears the user, and so does an exception thrown by the check.
                        user1 = null;
                    }
                }
                catch (Exception exc)
                {
                    user1 = null;
                    logger.Error(exc);
                }
            }
            catch (Exception exc)
            {
                // This outer catch only sees failures in decoding or in the user lookup, and user1
                // is still null at that point, so the result is null here too.
                logger.Error(exc);
            }
            return user1;
        }

        /// <summary>
        /// Does the same decoding and lookup as the two-argument Accept but checks no password, so
        /// any id the adapter resolves yields a user; failures are logged and give null.
        /// </summary>
        public IUser Accept(string userId)
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug("GestioneAllegati.LogicLogin.Accept");
            }
            IUser user1 = null;
            try
            {
                string username = Eu.Teltaza.MilleCommons.Beans.Beans.GenericExtensionMethods.HexToString(userId);
                user1 = userBridgeAdapter.GetUserFromId(username);
            }
            catch (Exception exc)
            {
                logger.Error(exc);
            }
            return user1;
        }

        /// <summary>
        /// The code is passed as is, without hex decoding; null means the adapter threw and the
        /// error was logged.
        /// </summary>
        public IPaziente GetPaziente(string codice)
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug("GestioneAllegati.LogicLogin.GetPaziente");
            }
            IPaziente p = null;
            try
            {
                p = patBridgeAdapter.GetPatientFromId(codice);
            }
            catch (Exception exc)
            {
                logger.Error(exc);
            }
            return p;
        }

        /// <summary>
        /// The doctor's user id is passed as is, without hex decoding; a null list means the lookup
        /// threw and was logged.
        /// </summary>
        public List<IPaziente> GetPazienti(string userIdmedico)
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug("GestioneAllegati.LogicLogin.GetPazienti");
            }
            List<IPaziente> ret = null;
            try
            {
                ret = patBridgeAdapter.GetPatientFromIdUser(userIdmedico);
            }
            catch (Exception exc)
            {
                logger.Error(exc);
            }
            return ret;
        }
    }
}
