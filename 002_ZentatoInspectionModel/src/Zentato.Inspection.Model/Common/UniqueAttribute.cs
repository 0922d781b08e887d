/*
 * A property validation attribute whose IsValid returns true for any value, so it rejects nothing
 * when it runs.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Common
{
    [AttributeUsage(AttributeTargets.Property,
    AllowMultiple = false, Inherited = true)]
    public class UniqueAttribute : ValidationAttribute
    {
        public override bool IsValid(object value)
        {
            return true;
        }
    }
}
