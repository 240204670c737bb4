using System;
using Microsoft.Extensions.Logging;

namespace LibNewRRS
{
    public sealed class Logger
    {
        #region "Property"

        /// <summary>
        /// 싱글톤 객체
        /// </summary> 
        private static readonly Lazy<Logger> lazy = new Lazy<Logger>(() => new Logger());

        /// <summary>
        /// 글로벌 싱글톤 객체
        /// </summary>
        private static ILogger _logger = null;

        /// <summary>
        /// 글로벌 싱글톤 객체
        /// </summary>
        public static ILogger Instance
        {
            // Stays null until SetInstance runs, so callers must set a logger first.
            get { return _logger; }
        }

        #endregion

        /// <summary>
        /// 싱글톤 인스턴스 사용할 객체(ILogger) 설정
        /// </summary>
        /// <param name="__logger">글로벌 싱글톤 객체</param>
        public static void SetInstance(ILogger __logger)
        {
            // Replaces the shared logger for every later reader; passing null clears it.
            _logger = __logger;
        }

        /// <summary>
        /// The private constructor blocks outside instances; only the static members are used.
        /// </summary>
        private Logger() { }
    }
}
