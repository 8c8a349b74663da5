/*
 * Holds an access and refresh token pair with its lifetime; expiry is computed as CreationTime
 * plus ExpiresIn seconds against local time. A RefreshTime of DateTime.MinValue means no refresh
 * has happened, and Revoke blanks both tokens and puts RefreshTime and ExpiresIn back to that
 * state.
 */
using System;
using System.Xml.Serialization;

namespace Identity.Product.Services.Model
{
    public sealed class Token
    {
        #region Fields

        [XmlIgnore]
        private DateTime _refreshTime = DateTime.MinValue;

        #endregion Fields

        #region Properties

        public string AccessToken { get; set; }

        public string RefreshToken { get; set; }

        public DateTime CreationTime { get; set; }

        public DateTime RefreshTime
        {
            get
            {
                return _refreshTime;
            }
            set
            {
                _refreshTime = value;
            }
        }

        public int ExpiresIn { get; set; }

        public string Scope { get; set; }

        public string TokenType { get; set; }

        #endregion Properties

        #region Methods

        public bool IsExpired
        {
            // For example, CreationTime 10:00 with ExpiresIn 3600 reads as expired from 11:00;
            // after Revoke, ExpiresIn 0 makes it expired immediately.
            get { return DateTime.Now >= CreationTime.AddSeconds(ExpiresIn); }
        }

        public bool IsRefreshed
        {
            get { return RefreshTime > DateTime.MinValue; }
        }

        public void Revoke()
        {
            AccessToken = string.Empty;
            RefreshToken = string.Empty;
            RefreshTime = DateTime.MinValue;
            ExpiresIn = 0;
        }

        public void MemberwiseCopy(Token copy)
        {
            AccessToken = copy.AccessToken;
            RefreshToken = copy.RefreshToken;
            // Falls back to 1 January 1601 when the source time is default (zero ticks) or before
            // 1601, so a copied token never holds an earlier creation time.
            CreationTime = copy.CreationTime.Ticks != 0 && copy.CreationTime.Year >= 1601 ? copy.CreationTime : new DateTime(1601, 1, 1);
            RefreshTime = copy.RefreshTime;
            ExpiresIn = copy.ExpiresIn;
            Scope = copy.Scope;
            TokenType = copy.TokenType;
        }

        #endregion Methods
    }
}
