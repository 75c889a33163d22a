namespace Business.Bll
{
    using Common.BCL.Extension;
    using Business.Entity;
    using Common.Model;
    using Business.Entity.Print;
}
