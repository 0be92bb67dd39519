using System;
using System.Linq;
using System.DirectoryServices;
using System.DirectoryServices.AccountManagement;
using System.Collections.Generic;

namespace BelriMex.Utilities
{
    /// <summary> Manages access to Active Directory.</summary>
    public static class ActiveDirectoryManager
    {
        #region Static members

        static string domain;
        static string FilterAltr;
        static string Path; 

        #endregion

        /// <summary>
        /// Checks the group name exists.
        /// </summary>
        /// <param name="GroupName">Name of the group.</param>
        /// <param name="UserDomain">The context type.</param>
        /// <returns></returns>
        public static bool Groupnameexists(string GroupName, ContextType UserDomain)
        {

            bool Exists = false;
            List<GroupPrincipal> groupresults = null;
            // Every group in the context is loaded and then compared by name in memory. The
            // comparison is exact and case-sensitive.
            using (var principalContext = new PrincipalContext(UserDomain))
            {

                using (var Find = new GroupPrincipal(principalContext))
                {
                    using (var search = new PrincipalSearcher(Find))
                    {
                        //The above step will extracts all the group available in Directory

                        // Stores all groups available in Directory for later used
                        groupresults =
                            search.FindAll()
                                .Select(principal => principal as GroupPrincipal)
                                .ToList();

                        foreach (var group in groupresults)
                        {
                            //Here you just compare group name with what you are looking for
                            if (group.Name == GroupName)
                            {
                                Exists = true;
                                break;
                            }
                        }
                    }
                }

            }
            return Exists;
        }

        #region Authenticated

        /// <summary>
        /// Determines whether [is authenticate] [the specified username].
        /// </summary>
        /// <param name="Username">The username.</param>
        /// <param name="Password">The password.</param>
        /// <param name="UserDomain">The user domain.</param>
        /// <param name="Path">The path.</param>
        /// <param name="FilterAltr">The filter altr.</param>
        /// <returns>
        /// 	<c>true</c> if [is authenticate] [the specified username]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsAuthenticate(string Username, string Password, string UserDomain, out string Path, out string FilterAltr)
        {
            try
            {
                // The out parameter Path is used on its own here. It hides the static field with
                // the same name.
                Path = "LDAP://" + UserDomain;
                string username = UserDomain + "\\" + Username;

                var entry = new DirectoryEntry(Path, Username, Password);
                // Reading NativeObject forces a bind with the given credentials. Wrong credentials
                // throw there and end up in the catch below, which returns false.
                var nativeObject = entry.NativeObject;
                var search = new DirectorySearcher(entry);
                // The user name is escaped so characters such as '*' or '(' cannot change the
                // meaning of the filter.
                search.Filter = "(samaccountname=" + EscapeLdapFilterValue(Username) + ")";
                search.PropertiesToLoad.Add("cn");
                var result = search.FindOne();
                
                if (result == null)
                {
                    Path = null;
                    FilterAltr = null;
                    return false;
                }
                Path = result.Path;
                // FilterAltr receives the user's cn, which GetUserGroups later uses to look the
                // user up.
                FilterAltr = result.Properties["cn"][0].ToString();
                return true;
            }
            catch
            {
                Path = null;
                FilterAltr = null;
                // Any failure, including a directory that cannot be reached, is reported the same
                // way as bad credentials.
                return false;
            }
        }
        #endregion

        #region Get User Group

        /// <summary>
        /// Gets the user groups.
        /// </summary>
        /// <param name="Gpath">The gpath.</param>
        /// <param name="Gfilteraltr">The gfilteraltr.</param>
        /// <param name="Domain">The domain.</param>
        /// <returns></returns>
        public static string GetUserGroups(string Gpath, string Gfilteraltr, string Domain)
        {
             
            try
            {
                var searchroot = new System.DirectoryServices.DirectoryEntry("LDAP://" + Domain);
                var searchForGroup = new System.DirectoryServices.DirectorySearcher(searchroot, Gpath);
                searchForGroup.Filter = "(cn=" + EscapeLdapFilterValue(Gfilteraltr) + ")";
                searchForGroup.PropertiesToLoad.Add("memberof");
                var sbuilder = new System.Text.StringBuilder();
                SearchResult results = searchForGroup.FindOne();
                // If no entry matches, results is null, this line throws, and the method returns
                // null.
                int propertyCount = results.Properties["memberof"].Count;
                string dn = null; 
                for (int propertyCounter = 0; propertyCounter <= propertyCount - 1; propertyCounter++)
                {
                    dn = (string) results.Properties["memberof"][propertyCounter];
                    // Takes the value of the first RDN of each group DN. "CN=Operators,OU=Groups"
                    // gives "Operators". Each name is followed by '|'.
                    int equalsIndex = dn.IndexOf("=", 1);
                    int commaIndex = dn.IndexOf(",", 1);
                    if (equalsIndex == -1)
                    {
                        // A single malformed DN discards every group collected so far.
                        return null;
                    }
                    sbuilder.Append(dn.Substring((equalsIndex + 1), (commaIndex - equalsIndex) - 1));
                    sbuilder.Append("|");
                }
                return sbuilder.ToString();
            }
            catch
            {
                return null;
            }
        }

        #endregion

        /// <summary>
        /// Escapes the special characters of a value used inside an LDAP search filter.
        /// </summary>
        private static string EscapeLdapFilterValue(string value)
        {
            // Follows RFC 4515 escaping: each special character becomes a backslash followed by
            // its two-digit hex code.
            if (value == null)
            {
                return null;
            }
            var escaped = new System.Text.StringBuilder();
            foreach (char ch in value)
            {
                switch (ch)
                {
                    case '\\':
                        escaped.Append("\\5c");
                        break;
                    case '*':
                        escaped.Append("\\2a");
                        break;
                    case '(':
                        escaped.Append("\\28");
                        break;
                    case ')':
                        escaped.Append("\\29");
                        break;
                    case '\0':
                        escaped.Append("\\00");
                        break;
                    default:
                        escaped.Append(ch);
                        break;
                }
            }
            return escaped.ToString();
        }
    }
}
