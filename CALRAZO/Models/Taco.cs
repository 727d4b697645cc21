/*
 * Maps a taco row. Its tacoItem sequence is Write(false), so items are stored only as their own
 * tacoitem rows.
 */
using System.Collections.Generic;
using Dapper.Contrib.Extensions;

namespace CALRAZO.Models
{
    [Table("taco")]
    public class Taco
    {
        [Key]
        public long id { get; set; }
        public string descricao { get; set; }
        [Write(false)]
        public IEnumerable<TacoItem> tacoItem { get; set; }
    }
}
