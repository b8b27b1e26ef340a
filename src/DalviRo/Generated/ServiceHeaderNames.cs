/*
 * Header names for outgoing calls. HeaderTokenName also serves as the HttpContext.Items key.
 */
namespace DalviRo.Generated;

public static class ServiceHeaderNames {
    public static readonly string HeaderName = "ContextHeader";
    public static readonly string HeaderTokenName = "TokenHeader";
}
