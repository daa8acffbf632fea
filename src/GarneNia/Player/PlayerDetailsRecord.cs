namespace GarneNia.Player
{
  using System.Runtime.Serialization;
  using UnityEngine;

  /// <summary>
  /// Holds a record about basic player details.
  /// </summary>
  [DataContract]
  [System.Serializable]
  public class PlayerDetailsRecord
  {
    /// <summary>
    /// The fields carry both attributes so Unity serialization and DataContract serialization store
    /// the same data.
    /// </summary>
    [SerializeField]
    [DataMember]
    private string userName;
    [SerializeField]
    [DataMember]
    private string displayName;
    [SerializeField]
    [DataMember]
    private string email;

    /// <summary>
    /// Initializes a new instance of the <see cref="PlayerDetailsRecord"/> class.
    /// </summary>
    /// <param name="userName">The username.</param>
    /// <param name="displayName">The display name.</param>
    /// <param name="email">The email.</param>
    public PlayerDetailsRecord(string userName, string displayName, string email)
    {
      this.email = email;
      this.displayName = displayName;
      this.userName = userName;
    }

    /// <summary>
    /// Gets the username.
    /// </summary>
    /// <value>The username.</value>
    [IgnoreDataMember]
    public string UserName
    {
      get
      {
        return this.userName;
      }
    }

    /// <summary>
		/// Gets the display name.
		/// </summary>
		/// <value>The display name.</value>
		[IgnoreDataMember]
    public string DisplayName
    {
      get
      {
        return this.displayName;
      }
    }

    /// <summary>
    /// Gets or sets the email.
    /// </summary>
    /// <value>The email.</value>
    [IgnoreDataMember]
    public string Email
    {
      get
      {
        return this.email;
      }

      // Only the email can change after construction; the username and display name are fixed.
      set
      {
        this.email = value;
      }
    }
  }
}
