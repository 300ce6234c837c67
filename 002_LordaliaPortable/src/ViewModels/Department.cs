namespace Lordalia.Portable.ViewModels
{
    /// <summary>
    /// A department of the item list, with one of its categories.
    /// </summary>
    public class Department
    {
        public string DepartmentName { get; set; }
        public string CategoryName { get; set; }
        public bool DisplayCategoryImage { get; set; }
    }
}
