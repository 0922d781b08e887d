/*
 * Base entity whose [Key]-marked Id has a generic type Tkey, constrained to IEquatable<Tkey> so
 * keys can be compared.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Data.SqlTypes;

namespace Zentato.Inspection.Model.Entities
{
    /// <summary>
    /// 基类一 Key为泛型
    /// </summary>
    /// <typeparam name="Tkey"></typeparam>
    public class RootEntityTkey<Tkey> where Tkey : IEquatable<Tkey>
    {
        [Key]
        public Tkey Id { get; set; }
    }
}
