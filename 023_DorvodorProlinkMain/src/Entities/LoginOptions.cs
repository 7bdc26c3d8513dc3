using System;
using Dorvodor.IQ.Urs.AccountService;

namespace Dorvodor.Prolink.Main.Entities
{
   /// <summary>
   /// Settings for the login screen. OnLoginSuccess receives the details of the signed-in user.
   /// </summary>
   public class LoginOptions
   {
      public Action<SO_UserDetails> OnLoginSuccess { get; set; }
   }
}
