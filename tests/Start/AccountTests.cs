/*
 * Works the sign-up and sign-in dialogs of the options menu, clicking and typing by on-screen
 * names. Sign-up with empty fields shows an error, and valid details then close the dialog and
 * show the account's email. Sign-in is tried against a player made by a second SDK client on the
 * same server. Each bad entry names its error, until the right email and password log this device
 * into that player's id.
 */
namespace Tests.Start
{
	using ChilliConnect;
	using GarneNia.Platform.ChilliConnect;
	using Xunit;

	public sealed class AccountTests : HostTest
	{
		public AccountTests()
		{
			// Every test starts with the options menu open.
			this.Click("optionsButton");
		}

		[Fact]
		public void SignUpRefusesEmptyDetailsThenShowsTheAccount()
		{
			this.Click("signUpButton");
			this.Click("confirmButton");
			Assert.Contains("text messageText: Check your user name, email and password.", this.Look());
			// Dismisses the message box before typing again.
			this.Click("buttonPrefab(Clone)");

			this.Type("userNameInput", "ann");
			this.Type("passwordInput", "secret1");
			this.Type("emailInput", "ann@example.com");
			this.Click("confirmButton");

			Assert.DoesNotContain("[SignUpDialog]", this.Look());
			Assert.Contains("text loggedInUser: ann@example.com", this.Look());
			Assert.Contains("button updateButton", this.Look());
		}

		[Fact]
		public void SignInNamesWhatIsWrongThenLogsInToTheAccountOfAnotherDevice()
		{
			string id = AccountTests.SignUpOnAnotherDevice("ann@example.com", "secret1");
			this.Click("signInButton");

			this.Click("confirmButton");
			Assert.Contains("text messageText: Enter your password.", this.Look());
			this.Click("buttonPrefab(Clone)");
			this.Type("userNameInput", "ann");
			this.Type("passwordInput", "secret2");
			this.Click("confirmButton");
			// A user name is refused where an email is expected.
			Assert.Contains("text messageText: Invalid email", this.Look());
			this.Click("buttonPrefab(Clone)");
			this.Type("userNameInput", "ann@example.com");
			this.Click("confirmButton");
			Assert.Contains("text messageText: The email or the password is wrong.", this.Look());
			this.Click("buttonPrefab(Clone)");
			this.Type("passwordInput", "secret1");
			this.Click("confirmButton");
			// Five seconds give the login and the switch of player time to finish.
			this.Wait(5f);

			Assert.DoesNotContain("[SignInDialog]", this.Look());
			Assert.Equal(id, ChilliConnectManager.ChilliConnectId);
		}

		/// <summary>A player made and given an email and password by another device; its id.</summary>
		private static string SignUpOnAnotherDevice(string email, string password)
		{
			// A second SDK client on the same server acts as the other device.
			ChilliConnectSdk device = new ChilliConnectSdk("another device", false);
			string id = null;
			device.PlayerAccounts.CreatePlayer(new CreatePlayerRequestDesc(), (request, response) =>
			{
				id = response.ChilliConnectId;
				// The login goes inside the create callback because it needs the new id and
				// secret.
				device.PlayerAccounts.LogInUsingChilliConnect(new LogInUsingChilliConnectRequestDesc(id, response.ChilliConnectSecret), (q, r) => { }, (q, e) => { });
			}, (q, e) => { });
			device.PlayerAccounts.SetPlayerDetails(new SetPlayerDetailsRequestDesc { Email = email, Password = password }, (q, r) => { }, (q, e) => { });
			return id;
		}
	}
}
