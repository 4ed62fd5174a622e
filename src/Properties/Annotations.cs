using System;

namespace IISFtpManager.Annotations
{
  /// <summary>
  /// Marks the method that raises PropertyChanged for the calling property.
  /// </summary>
  [AttributeUsage(AttributeTargets.Method)]
  public sealed class NotifyPropertyChangedInvocatorAttribute : Attribute
  {
  }
}
