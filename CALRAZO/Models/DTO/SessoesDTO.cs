/*
 * Plain class carrying a single sessaoinicial flag, with no table mapping.
 */
namespace CALRAZO.Models.DTO
{
    public class SessoesDTO
    {
        public bool sessaoinicial { get; set; }
    }
}
