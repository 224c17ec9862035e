// Stand-in for ABP's Volo.Abp.Users.Abstractions package (not served here): the user of the current principal.
using System.Security.Claims;
using Volo.Abp.DependencyInjection;

namespace Volo.Abp.Users;

public interface ICurrentUser
{
    Guid? Id { get; }
}

/// <summary>
/// Reads the user id from the NameIdentifier claim of the thread's principal; none means anonymous.
/// </summary>
public class CurrentUser : ICurrentUser, ITransientDependency
{
    public virtual Guid? Id =>
        Guid.TryParse((Thread.CurrentPrincipal as ClaimsPrincipal)?.FindFirst(ClaimTypes.NameIdentifier)?.Value, out var id)
            ? id
            : null;
}
