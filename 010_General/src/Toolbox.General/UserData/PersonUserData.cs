/*
 * Holds a person's contact details as six text fields, with both constructors going through one
 * Initialize method.
 */
using System;


namespace Toolbox.General.UserData
{
  [Serializable]
  public class PersonUserData
  {
    public PersonUserData()
    {
      // Every field starts as an empty string, not null.
      Initialize(null);
    }

    public PersonUserData(PersonUserData other)
    {
      Initialize(other);
    }

    private string _name;
    private string _organization;
    private string _address;
    private string _phone;
    private string _email;
    private string _url;

    public string Name
    {
      get => _name;
      set => _name = value;
    }

    public string Organization
    {
      get => _organization;
      set => _organization = value;
    }

    public string Address
    {
      get => _address;
      set => _address = value;
    }

    public string Phone
    {
      get => _phone;
      set => _phone = value;
    }

    public string Email
    {
      get => _email;
      set => _email = value;
    }

    public string Url
    {
      get => _url;
      set => _url = value;
    }


    /// <summary>
    /// A null source sets all six fields to empty strings. Otherwise each field is taken from the
    /// source, so a null value in the source stays null here.
    /// </summary>
    private void Initialize(PersonUserData other)
    {
      if (other == null)
      {
        _name = "";
        _organization = "";
        _address = "";
        _phone = "";
        _email = "";
        _url = "";
      }
      else
      {
        _name = other.Name;
        _organization = other.Organization;
        _address = other.Address;
        _phone = other.Phone;
        _email = other.Email;
        _url = other.Url;
      }
    }

  }
}
