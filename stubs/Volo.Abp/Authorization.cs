// ABP stand-in for permission management: "PermissionGrants" in configuration maps roles to permission names.
using Microsoft.Extensions.Configuration;
using Volo.Abp.DependencyInjection;

namespace Volo.Abp.Authorization;

public class AbpAuthorizationException(string message) : AbpException(message);

public class PermissionChecker(IConfiguration configuration) : ITransientDependency
{
    public void Check(string policyName)
    {
        // Reads Thread.CurrentPrincipal, whereas ABP's ASP.NET Core accessor reads
        // HttpContext.User.
        var user = Thread.CurrentPrincipal;
        if (!configuration.GetSection("PermissionGrants").GetChildren()
                .Any(role => user?.IsInRole(role.Key) == true && role.GetChildren().Any(x => x.Value == policyName)))
            throw new AbpAuthorizationException($"{policyName} is not granted.");
    }
}
