-- MariaDB schema of the site's database (the EF model is Models/Model.ssdl), its user and the admin account.
CREATE DATABASE finalProjectDB CHARACTER SET utf8mb4;
CREATE USER IF NOT EXISTS 'finalproject'@'localhost' IDENTIFIED BY 'finalproject';
GRANT ALL ON finalProjectDB.* TO 'finalproject'@'localhost';
USE finalProjectDB;

CREATE TABLE adminLogin (Id INT AUTO_INCREMENT PRIMARY KEY, username VARCHAR(100), password VARCHAR(100));
CREATE TABLE userLogin (Id INT AUTO_INCREMENT PRIMARY KEY, username VARCHAR(100) UNIQUE, password VARCHAR(100),
  accountStatus VARCHAR(10), picPath VARCHAR(300), dob DATETIME);
CREATE TABLE musicCategory (Id INT AUTO_INCREMENT PRIMARY KEY, category VARCHAR(100) UNIQUE);
CREATE TABLE music (Id INT AUTO_INCREMENT PRIMARY KEY, title VARCHAR(300), singer VARCHAR(100), album VARCHAR(100),
  category INT NOT NULL REFERENCES musicCategory (Id), storagePath VARCHAR(400), likeCount INT,
  uploadedBy INT NOT NULL REFERENCES userLogin (Id));
CREATE TABLE comment (Id INT AUTO_INCREMENT PRIMARY KEY, description VARCHAR(1000), musicId INT NOT NULL REFERENCES music (Id));
CREATE TABLE likeTable (Id INT AUTO_INCREMENT PRIMARY KEY,
  musicId INT REFERENCES music (Id) ON DELETE CASCADE, userId INT REFERENCES userLogin (Id) ON DELETE CASCADE);
CREATE TABLE playlist (id INT AUTO_INCREMENT PRIMARY KEY, musicId INT NOT NULL REFERENCES music (Id),
  userId INT NOT NULL REFERENCES userLogin (Id), UNIQUE (musicId, userId));
-- SQL Server's CHARINDEX, which EF's generated SQL calls: 0 for an empty needle, where LOCATE gives 1
CREATE FUNCTION CHARINDEX(needle TEXT, haystack TEXT) RETURNS INT DETERMINISTIC RETURN IF(needle = '', 0, LOCATE(needle, haystack));

INSERT INTO adminLogin (username, password) VALUES ('admin', 'admin123');
