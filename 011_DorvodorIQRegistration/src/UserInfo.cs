using System;

namespace Dorvodor.IQ.Registration
{
	/// <summary>
	/// Container class which represents a registration user.
	/// </summary>
	[Serializable]
	public class UserInfo : IEquatable<UserInfo>, ICloneable
	{
		/// <summary>
		/// Constructs a new UserInfo instance.
		/// </summary>
		public UserInfo()
		{
		}

		/// <summary>
		/// Constructs a new UserInfo instance with the specified User information.
		/// </summary>
		/// <param name="user">The User object.</param>
		internal UserInfo(IqWebService.User user)
		{
			// A null record leaves every text property null and IsActive false, so nothing here
			// turns missing values into empty text.
			if (user != null)
			{
				Address1 = user.Address1;
				Address2 = user.Address2;
				City = user.City;
				CompanyName = user.CompanyName;
				Country = user.Country;
				Email = user.Email;
				FranchiseeId = user.FranchiseId;
				FullName = user.FullName;
				// The service sends the active flag as a number; any nonzero value counts as
				// active.
				IsActive = user.IsActive != 0;
				Phone = user.Phone;
				State = user.State;
				UserId = user.UserId;
				Zip = user.Zip;
			}
		}

		/// <summary>
		/// Gets or sets the unqiue identifier for this user.
		/// </summary>
		public string UserId { get; set; }

		/// <summary>
		/// Gets or sets the full name of the user (i.e. first and last name).
		/// </summary>
		public string FullName { get; set; }

		/// <summary>
		/// Gets or sets the name of the company where the user is employed.
		/// </summary>
		public string CompanyName { get; set; }

		/// <summary>
		/// Gets or sets the user password.
		/// </summary>
		public string Password { get; set; }

		/// <summary>
		/// Gets or sets the first line of the user's address.
		/// </summary>
		public string Address1 { get; set; }

		/// <summary>
		/// Gets or sets the second line of the user's address.
		/// </summary>
		public string Address2 { get; set; }

		/// <summary>
		/// Gets or sets the city of the user's address.
		/// </summary>
		public string City { get; set; }

		/// <summary>
		/// Gets or sets the state of the user's address.
		/// </summary>
		public string State { get; set; }

		/// <summary>
		/// Gets or sets the zip or postal code of user's address.
		/// </summary>
		public string Zip { get; set; }

		/// <summary>
		/// Gets or sets the country of the user's address.
		/// </summary>
		public string Country { get; set; }

		/// <summary>
		/// Gets or sets the phone number of the user.
		/// </summary>
		public string Phone { get; set; }

		/// <summary>
		/// Gets or sets the email address field of the user.
		/// </summary>
		public string Email { get; set; }

		/// <summary>
		/// Gets or sets a flag indicating whether the user is active in the portal.
		/// </summary>
		public bool IsActive { get; set; }

		/// <summary>
		/// Gets or sets the unique identifier of the franchisee associated with the user.
		/// </summary>
		public string FranchiseeId { get; set; }

		#region IEquatable<UserInfo> Members

		/// <summary>
		/// Returns a value indicating whether this instance is equal to a specified UserInfo value.
		/// </summary>
		/// <param name="other">The UserInfo instance to compare to this instance.</param>
		/// <returns>true if userinfo value is equal to this value; otherwise, false</returns>
		public bool Equals(UserInfo other)
		{
			if (other == null)
				return false;

			if (ReferenceEquals(other, this))
				return true;

			// Comparisons are ordinal and so case-sensitive. Two nulls compare equal, but null and
			// empty text do not, so a user built from a service record may not equal one read back
			// after ToUser. Password is not compared.
			return String.Compare(UserId, other.UserId, StringComparison.Ordinal) == 0 &&
				   String.Compare(FullName, other.FullName, StringComparison.Ordinal) == 0 &&
				   String.Compare(CompanyName, other.CompanyName, StringComparison.Ordinal) == 0 &&
				   String.Compare(Address1, other.Address1, StringComparison.Ordinal) == 0 &&
				   String.Compare(Address2, other.Address2, StringComparison.Ordinal) == 0 &&
				   String.Compare(City, other.City, StringComparison.Ordinal) == 0 &&
				   String.Compare(State, other.State, StringComparison.Ordinal) == 0 &&
				   String.Compare(Zip, other.Zip, StringComparison.Ordinal) == 0 &&
				   String.Compare(Country, other.Country, StringComparison.Ordinal) == 0 &&
				   String.Compare(Phone, other.Phone, StringComparison.Ordinal) == 0 &&
				   String.Compare(Email, other.Email, StringComparison.Ordinal) == 0 &&
				   String.Compare(FranchiseeId, other.FranchiseeId, StringComparison.Ordinal) == 0 &&
				   IsActive == other.IsActive;
		}

		#endregion

		/// <summary>
		/// Returns a value indicating whether this instance is equal to a specified Object instance.
		/// </summary>
		/// <param name="obj">The Object instance to compare to this instance.</param>
		/// <returns>true if obj is a UserInfo instance and is equal to this instance; otherwise, false</returns>
		public override bool Equals(Object obj)
		{
			// A null or non-UserInfo argument becomes null through the cast and so returns false.
			return Equals(obj as UserInfo);
		}

		/// <summary>
		/// Returns the hash code for this instance.
		/// </summary>
		/// <returns>A 32-bit signed integer hash code</returns>
		public override int GetHashCode()
		{
			// UserId and Email are both compared in Equals, so equal users always give equal
			// hashes. Null parts concatenate as empty text and do not throw. Different splits can
			// collide, such as "a" + "bc" and "ab" + "c". Changing either property while the
			// instance is a hash key moves its bucket.
			return (UserId + Email).GetHashCode();
		}

		#region ICloneable Members

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns>A new object that is a copy of this instance.</returns>
		public Object Clone()
		{
			// The copy is shallow, but every field is a string or a bool, so later property
			// changes on either instance do not affect the other.
			return MemberwiseClone();
		}

		#endregion

		/// <summary>
		/// Returns a User SOAP service instance from this UserInfo object.
		/// </summary>
		/// <returns>A User SOAP service instance whose null fields are replaced by empty strings.</returns>
		internal IqWebService.User ToUser()
		{
			// Every text field is sent as empty text rather than null.
			return new IqWebService.User()
				         {
					         Address1 = NotNull(Address1),
					         Address2 = NotNull(Address2),
					         City = NotNull(City),
					         CompanyName = NotNull(CompanyName),
					         Country = NotNull(Country),
					         Email = NotNull(Email),
					         FranchiseId = NotNull(FranchiseeId),
					         FullName = NotNull(FullName),
					         Password = NotNull(Password),
					         Phone = NotNull(Phone),
					         State = NotNull(State),
					         UserId = NotNull(UserId),
					         Zip = NotNull(Zip)
				         };
		}

		private static String NotNull(String s1)
		{
			return s1 ?? String.Empty;
		}
	}
}
