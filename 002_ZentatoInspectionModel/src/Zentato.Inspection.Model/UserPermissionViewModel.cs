/*
 * One permission entry holding a code, name, URL and method as plain strings.
 */
namespace Zentato.Inspection.Model
{
  public class UserPermissionViewModel
  {
    public string Code { get; set; }
    public string Name { get; set; }
    public string Url { get; set; }
    public string Method { get; set; }
  }
}
