using System;
using System.Linq.Expressions;
using System.Reflection;

namespace ManagedInterfaces
{
  public static class PropertySupport
  {
    /// <summary>
    /// Returns the name of the property that the expression reads, as in () => this.Name.
    /// </summary>
    public static String ExtractPropertyName<T>(Expression<Func<T>> propertyExpression)
    {
      if (propertyExpression == null)
        throw new ArgumentNullException("propertyExpression");

      MemberExpression memberExpression = propertyExpression.Body as MemberExpression;
      PropertyInfo property = memberExpression == null ? null : memberExpression.Member as PropertyInfo;
      if (property == null)
        throw new ArgumentException("The expression does not access a property.", "propertyExpression");

      return property.Name;
    }
  }
}
