/*
 * Parses and compares two-part MAJOR.MINOR version strings. The constructor sets IsValid to record
 * whether parsing worked; an invalid object keeps major and minor at zero. CompareTo uses an
 * inverted sign: it returns 1 when the argument is the higher version. The relational operators
 * are written to match, so a < b still means a is the lower version.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;


namespace GDPR_Manager
{
    public class GDPRVersion : IComparable
    {
        #region "MAJOR.MINOR"
        private const string m_versionPattern = "^([0-9]+).([0-9]+)"; //XX.XX
        #endregion
        public GDPRVersion(string a_version)
        {
            Regex regex = new Regex(m_versionPattern);
            if (regex.IsMatch(a_version))
            {
                // True here means both parts parsed so far.
                bool errorInParse = true;
                int charToSplit = a_version.IndexOf(".", StringComparison.Ordinal);
                int newMajor;
                // Both halves must parse as Int32; for example, "2.10" gives major 2 and minor 10,
                // while "1.2.3" fails because "2.3" is not an integer.
                if (!Int32.TryParse(a_version.Substring(0, charToSplit), out newMajor))
                {
                    errorInParse = false;
                }

                int newMinor;
                if (!Int32.TryParse(a_version.Substring(charToSplit + 1), out newMinor))
                {
                    errorInParse = false;
                }
                
                if (errorInParse)
                {
                    //its all successful
                    MajorVersion = newMajor;
                    MinorVersion = newMinor;
                    IsValid = true;
                }
                else
                {
                    IsValid = false;
                    Debug.Log("attempted to set a new version, but " + a_version + " is not int the correct format of \"MAJOR.MINOR\"");
                }
            }
            else
            {
                IsValid = false;
                Debug.Log("attempted to set a new version, but " + a_version + " is not int the correct format of \"MAJOR.MINOR\"");
            }
        }

        public int MajorVersion
        {
            get;
            private set;
        }

        public int MinorVersion
        {
            get;
            private set;
        }

        public bool IsValid
        {
            get;
            private set;
        }

        #region Utility Functions
        public string ToString()
        {
            // Gives the same MAJOR.MINOR form the constructor accepts, so a value survives a round
            // trip through PlayerPrefs; leading zeros are lost, so "01.05" becomes "1.5".
            return (MajorVersion + "." + MinorVersion);
        }

        /// <summary>
        /// Returns -1 when this version is higher, 1 when the argument is higher and 0 when they
        /// are equal; for example, 2.0 against 1.9 gives -1 at the major check, and 1.3 against 1.4
        /// gives 1 at the minor check. A null argument gives 1, the same as a higher argument.
        /// </summary>
        public int CompareTo(object a_gdprVersion)
        {
            //this is in increasing order
            if (a_gdprVersion == null)
            {
                return 1;
            }

            GDPRVersion otherGDPRVersion = a_gdprVersion as GDPRVersion; ;
            if(otherGDPRVersion != null)
            {
                //major check
                if (otherGDPRVersion.MajorVersion < this.MajorVersion)
                {
                    return -1;
                }
                else if (this.MajorVersion < otherGDPRVersion.MajorVersion)
                {
                    return 1;
                }

                //minor check
                if (otherGDPRVersion.MinorVersion < this.MinorVersion)
                {
                    return -1;
                }
                else if (this.MinorVersion < otherGDPRVersion.MinorVersion)
                {
                    return 1;
                }

                //if we reach this point, all tests have passed, and versions are the same
                return 0;
            }

            // Any non-null argument of another type lands here.
            throw new ArgumentException("Object is not a GDPRVersion");
        }
        #endregion

        #region Public Operator Functions
        /// <summary>
        /// Each operator calls CompareTo on the left operand, so that operand must not be null.
        /// </summary>
        public static bool operator ==(GDPRVersion a_versionA, GDPRVersion a_versionB)
        {
            return a_versionA.CompareTo(a_versionB) == 0;
        }

        public static bool operator !=(GDPRVersion a_versionA, GDPRVersion a_versionB)
        {
            return !(a_versionA.CompareTo(a_versionB) == 0);
        }

        public static bool operator <(GDPRVersion a_versionA, GDPRVersion a_versionB)
        {
            // With the reversed sign, a result above 0 means B is higher, so 1.0 < 1.2 is true.
            return a_versionA.CompareTo(a_versionB) > 0;
        }

        public static bool operator >(GDPRVersion a_versionA, GDPRVersion a_versionB)
        {
            return a_versionA.CompareTo(a_versionB) < 0;
        }

        public static bool operator <=(GDPRVersion a_versionA, GDPRVersion a_versionB)
        {
            return a_versionA.CompareTo(a_versionB) >= 0;
        }

        public static bool operator >=(GDPRVersion a_versionA, GDPRVersion a_versionB)
        {
            return a_versionA.CompareTo(a_versionB) <= 0;
        }
        #endregion
    }
}
