/*
 * Checks each strength band. "secretword" scores one kind plus one for 8+ characters, which is 2
 * and gives Weak. "Secret1!more" scores 4 kinds plus 2 for 12 characters, which is 6 and gives
 * Strong.
 */
using App.Events;
using Xunit;

namespace App.Tests
{
    public class AppServicesTests
    {
        [Fact]
        public void PasswordStrengthGrowsWithLengthAndKindsOfCharacters()
        {
            Assert.Equal(ProcessState.Infeasible, AppServices.CheckPasswordStrength("secret"));
            Assert.Equal(ProcessState.Weak, AppServices.CheckPasswordStrength("secretword"));
            Assert.Equal(ProcessState.Feasible, AppServices.CheckPasswordStrength("Secret1"));
            Assert.Equal(ProcessState.Strong, AppServices.CheckPasswordStrength("Secret1!more"));
        }
    }
}
