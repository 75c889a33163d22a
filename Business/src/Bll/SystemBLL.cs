namespace Business.Bll
{
    using Business.Entity;
    using Common.Model;
    using Business.Entity.Print;
}
