/*
 * Mutable holder for a user's profile fields, friend list and extra AbstractUserInfo entries.
 * Strings start empty and the lists start as empty Lists, so a fresh instance has no null members.
 * FirstNameOrFull derives a display name, and ToString prints every property.
 */
using System.Collections.Generic;

namespace ValleRia.Social {
    /**
     * Instance of class LocalUser to encapsulate common user attributes
     */
    public sealed class LocalUser {
        /// <summary>
        /// Left unset, so it holds Gender's zero value until assigned.
        /// </summary>
        private Gender m_gender;
        private string m_username = string.Empty;
        private string m_userID = string.Empty;
        private string m_firstName = string.Empty;
        private string m_middleName = string.Empty;
        private string m_lastName = string.Empty;
        private string m_fullName = string.Empty;
        private string m_nameFormat = string.Empty;
        private string m_email = string.Empty;
        private IList<string> m_friends = new List<string>();
        /// <summary>
        /// Has no setter; entries arrive through AddInfo or through the list that OtherInfo
        /// returns.
        /// </summary>
        private IList<AbstractUserInfo> m_otherInfo = new List<AbstractUserInfo>();

        public LocalUser() {}

        public void AddInfo(AbstractUserInfo _info) { m_otherInfo.Add(_info); }

        #region Properties
        public string Username {
            get { return m_username; }
            set { m_username = value; }
        }

        public string UserID {
            get { return m_userID; }
            set { m_userID = value; }
        }

        public string FirstName {
            get { return m_firstName; }
            set { m_firstName = value; }
        }

        public string LastName {
            get { return m_lastName; }
            set { m_lastName = value; }
        }

        public string MiddleName {
            get { return m_middleName; }
            set { m_middleName = value; }
        }

        public string FullName {
            get { return m_fullName; }
            set { m_fullName = value; }
        }

        public string FirstNameOrFull {
            // Example: FirstName "" with FullName "A B" gives "A B"; FirstName "A" gives "A"
            // whatever FullName holds.
            get {
                // If FirstName is not empty, great, return that. Otherwise return FullName (which may or may not be empty)
                return string.IsNullOrEmpty(m_firstName) ? m_fullName : m_firstName;
            }
        }

        public string NameFormat {
            get { return m_nameFormat; }
            set { m_nameFormat = value; }
        }

        public Gender Gender {
            get { return m_gender; }
            set { m_gender = value; }
        }

        public string Email {
            get { return m_email; }
            set { m_email = value; }
        }

        /// <summary>
        /// Hands out and stores the list itself, so edits through the getter change this user and
        /// the setter keeps the caller's list without copying; the setter may also store null.
        /// </summary>
        public IList<string> FriendList {
            get { return m_friends; }
            set { m_friends = value; }
        }

        public IList<AbstractUserInfo> OtherInfo {
            get { return m_otherInfo; }
        }
        #endregion

        public override string ToString () {
            // For the default List instances, FriendList and OtherInfo print the list type name,
            // not their elements.
            return string.Format ("[LocalUser: Username={0}, UserID={1}, FirstName={2}, LastName={3}, MiddleName={4}, FullName={5}, FirstNameOrFull={6}, NameFormat={7}, Gender={8}, Email={9}, FriendList={10}, OtherInfo={11}]", Username, UserID, FirstName, LastName, MiddleName, FullName, FirstNameOrFull, NameFormat, Gender, Email, FriendList, OtherInfo);
        }
    }
}
