/*
 * Carries the fields needed to save a user (its type, name, mobile number and email) and
 * implements IInput so it can be passed wherever an IInput is expected.
 */
using Business.Interface;
using System;

namespace Business.Entity
{
    public class UserSaveInput : IInput
    {
        EnumUserType type;
        string name;
        string mobile;
        string email;

        public EnumUserType Type { get => type; set => type = value; }
        public string Name { get => name; set => name = value; }
        public string Mobile { get => mobile; set => mobile = value; }
        public string Email { get => email; set => email = value; }
    }
}
