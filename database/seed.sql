-- The rows a first run reads: the company, its firms, the session, the Admin login, the bill
-- settings and the type lists. Loaded after schema.sql: mariadb tms < seed.sql
-- (No enrolment row: registration is the only thing that writes AUTOENROLL.)

-- The company; User_Level 'T' makes it the bill screens' default firm.
INSERT INTO TELRONO_ORGANIZATION (Organization_Name, Location, User_Level)
VALUES ('DEMO TRANSPORT CO', 'HEAD OFFICE', 'T');

-- The firms bills are made out for: the company itself and one sub-firm.
INSERT INTO TELRONO_FIRM (Organization_Name) VALUES
  ('DEMO TRANSPORT CO'),
  ('DEMO TRANSPORT CO UNIT-2');

INSERT INTO TELRONO_HEADERFOOTER (SUBFIRM, BILLHEADER, BILLFOOTER, OTHERINFO, IMAGEPATH, PRINTIMAGE) VALUES
  ('DEMO TRANSPORT CO', 'DEMO TRANSPORT CO', 'THANK YOU', '', '', 0),
  ('DEMO TRANSPORT CO UNIT-2', 'DEMO TRANSPORT CO UNIT-2', 'THANK YOU', '', '', 0);

INSERT INTO TELRONO_SESSION (Session, Status) VALUES ('2026-2027', 'True');

-- User Admin, password 'admin' as EDPassword.Encrypt gives it.
INSERT INTO TELRONO_LOGIN (User_Id, Password, Type, Status, Logged)
VALUES ('Admin', 'RrhJS9djDDk=', 'Admin', 'Active', '0');

-- Round a bill total down below 50 paise and up from 50 paise.
INSERT INTO PCSNP_ROUNDOFF (RoundOffTax, RoundOffValue, Tax_Type, Value_Type) VALUES (0, 50, 'Both', 'Both');

-- Entry types (TH_EntryType) and trip types (TH_TripType).
INSERT INTO PCSNP_TYPEID (TYPENAME, TYPE) VALUES
  ('RACK', 'TRIP ENTRY'),
  ('ROAD', 'TRIP ENTRY'),
  ('PCF', 'TRIP'),
  ('IFFCO', 'TRIP'),
  ('FCI', 'TRIP'),
  ('SAMITI', 'TRIP');
