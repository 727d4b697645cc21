/*
 * Maps a dietas row. empresa and the dietaGrupo list are Write(false), so saving a Dieta stores
 * neither, and each DietaGrupo needs its own write.
 */
using System.Collections.Generic;
using Dapper.Contrib.Extensions;

namespace CALRAZO.Models
{
    [Table("dietas")]
    public class Dieta
    {
        [Key]
        public long id { get; set; }
        public long idempresas { get; set; }
        public string descricao { get; set; }
        [Write(false)]
        public Empresa empresa { get; set; }
        [Write(false)]
        public List<DietaGrupo> dietaGrupo { get; set; }
    }
}
